/*
 * Moves selected manholes and pipes on the map, carries their geometrically linked objects along,
 * and then saves all new geometries in one edit operation. Initialize must run first: it builds a
 * participating group for each object group in Structure, and every later step looks groups up
 * there. StartMoving gathers the moving objects and their dependents and copies their geometries
 * in map coordinates. UpdateMovingNetworkAtPoint shifts those copies by the pointer movement and
 * redraws the preview. CompleteMoving projects the copies back, stores them, notifies the network
 * and clears the shared moving state that all three steps use.
 */
namespace FOG.Project.Network
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Common.ProgressBars;
    using FOG.Interfaces;

    public class FogMoveFeatureStrategy : IDisposable
    {
       /// <summary>
       /// Maps each moving group name to its moving objects, and each object to its dependents
       /// grouped by link type; it is null before StartMoving and after CompleteMoving.
       /// </summary>
       private Dictionary<string, MovingGroup> m_movingGroupsByGroupName;
       private Dictionary<string, ParticipatingGroup> m_participatingGroupsByGroupName;
       /// <summary>
       /// Each update moves objects by the distance from the previous position, not from the start.
       /// Example: start (10,10), update at (13,14) moves by (3,4); a later update at (15,14) moves
       /// by only (2,0).
       /// </summary>
       private IPoint m_startPosition;
       private IPoint m_previousPosition;

       public IFogStructure Structure { get; set; }
       public ApplicationContext Context { get; set; }
       public string OperationName { get; set; }

       public void Initialize()
       {
          m_participatingGroupsByGroupName = new Dictionary<string, ParticipatingGroup>();

          foreach (var group in Structure.ObjectGroupFactory.Groups)
             m_participatingGroupsByGroupName[group.GroupName] = ParticipatingGroup.CreateNewParticipatingGroup(group, Structure);
       }

       /// <summary>
       /// True only between StartMoving and a completed CompleteMoving, because both positions are
       /// set together and cleared together.
       /// </summary>
       public bool IsMovingInProcess
       {
          get { return m_startPosition != null && m_previousPosition != null; }
       }

       /// <summary>
       /// The move is limited to one object only when all three optional arguments are given: it is
       /// the row in selectionElement's layer whose nameFieldName equals objectName. Otherwise the
       /// current selection in the manhole and pipe layers is moved.
       /// </summary>
       public void StartMoving(IPoint startPosition, IFogElement selectionElement = null, string objectName = null, string nameFieldName = null)
       {
          m_startPosition = startPosition;

          var isLimitedOnObject = selectionElement != null && objectName != null && nameFieldName != null;

          // The baseline is a copy, so the first update measures its move from the start point.
          m_previousPosition = m_startPosition.CreateCopy();

          // collecting selected object per group
          var selectedOids = new Dictionary<string, HashSet<int>>();
          // Selections are captured for every visible group before any object is collected; the
          // snapshot is used below to leave out linked objects that are themselves selected.
          foreach (var group in m_participatingGroupsByGroupName.Values)
             if (group.IsVisualizable)
                selectedOids[group.Name] = new HashSet<int>(group.FeatureLayer.GetSelectedOids());

          m_movingGroupsByGroupName = new Dictionary<string, MovingGroup>();

          // get only inspection pipe and manhole layers with selected elements
          foreach (var group in m_participatingGroupsByGroupName.Values)
          {
             var groupName = group.Name;
             if (!group.IsVisualizable)
                continue;
             // Only manholes and pipes are moved directly; objects of other groups move only as
             // dependents of these.
             if (groupName != StructureConstants.Manholes.ELEMENT_NAME &&
                groupName != StructureConstants.Pipes.ELEMENT_NAME)
                continue;
             // In limited mode, only the group whose name matches the selection element's
             // InternalName is processed.
             if (isLimitedOnObject && groupName != ((IFogDataLayerSet)selectionElement).InternalName)
                continue;

             var featureLayer = group.FeatureLayer;
             var movingGroup = new MovingGroup();
             // The group is registered even if nothing is collected for it; an empty group adds
             // zero to the progress total and draws nothing.
             m_movingGroupsByGroupName.Add(groupName, movingGroup);

             if (isLimitedOnObject || featureLayer.HasNotEmptySelection())
             {
                IQueryFilter queryFilter = null;
                if (isLimitedOnObject)
                {
                   var whereClause = FogQueryConstructor.FieldEquals((IFogDataLayerSet)selectionElement, nameFieldName, objectName);
                   var fields = FOGCursor.MakeFieldsList((IFogDataLayerSet)selectionElement, true, true, nameFieldName);
                   queryFilter = GdbUtils.CreateQueryFilter(fields, whereClause);
                }

                // In limited mode all rows are searched through the name filter; otherwise only
                // the layer's selected rows are read.
                using (var cursor = isLimitedOnObject
                  ? FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.All)
                  : FOGCursor.MakeSearchCursor(featureLayer, null, true, CursorOptions.SelectedOnly))
                {
                   foreach (IFeature pFeature in cursor.Features)
                   {
                      var fogObject = group.Group.GetObject(pFeature);
                      // Working geometries are projected into the map's spatial reference, so
                      // pointer coordinates can be added to them directly.
                      var geometry = fogObject.Geometry.CopyAndProject(Context.FocusMap.SpatialReference);
                      var movingObject = new MovingObject(fogObject, geometry);
                      movingGroup.Add(movingObject, new MovingGeometricallyDependentObjects());
                      foreach (var linkTypes in fogObject.Group.GeometricallyLinkTypes.Keys)
                      {
                         // A list is created for every link type, even one that ends up empty, so
                         // later loops and CompleteMoving find every link type key.
                         movingGroup[movingObject].Add(linkTypes, new List<MovingObject>());
                         var linkedObjects = fogObject.GetGeometricallyLinkedObjects(linkTypes);
                         foreach (var linkedObject in linkedObjects)
                         {
                            HashSet<int> groupSelection;
                            // A linked object selected in its own layer is not added as a
                            // dependent; a selected manhole or pipe is collected as a moving
                            // object of its own group instead.
                            if (selectedOids.TryGetValue(linkTypes, out groupSelection))
                               if (groupSelection.Contains(linkedObject.OID))
                                  continue;
                            // Dependents also get a projected copy, so the preview changes only
                            // these copies until CompleteMoving stores them.
                            var linkedObjectGeometry = linkedObject.Geometry.CreateCopy().Project(Context.FocusMap);
                            movingGroup[movingObject][linkTypes].Add(new MovingObject(linkedObject, linkedObjectGeometry));
                         }
                      }
                   }
                }
             }
          }
          // Draws the first preview right after the objects are collected.
          DrawNetwork();
       }

       public void UpdateMovingNetworkAtPoint(IPoint intermediatePoint)
       {
          if (!IsMovingInProcess)
             return;

          foreach (var movingGroup in m_movingGroupsByGroupName.Values)
          {
             foreach (var movingObject in movingGroup.Keys)
             {
                var geometry = movingObject.Geometry;
                var geometry2d = (ITransform2D)geometry;
                // The translation is the pointer's offset since the last applied position, because
                // the geometries already include every earlier move.
                geometry2d.Move(intermediatePoint.X - m_previousPosition.X, intermediatePoint.Y - m_previousPosition.Y);

                // The same object can appear as a moving object in one entry and as a dependent in
                // others. Every entry with the same group name and OID is pointed at the moved
                // geometry instance, so all later steps see the move.
                foreach (var comparableMovingGroup in m_movingGroupsByGroupName.Values)
                {
                   foreach (var pair in comparableMovingGroup)
                   {
                      var comparableMovingObject = pair.Key;
                      var comparableMovingObjectGeometricallyDependentObjects = pair.Value;
                      if (movingObject.CompareTo(comparableMovingObject) == 0)
                         comparableMovingObject.Geometry = geometry;
                      foreach (
                         var comparableMovingObjects in
                            comparableMovingObjectGeometricallyDependentObjects.Values)
                      {
                         foreach (var dependentMovingObject in comparableMovingObjects)
                         {
                            if (movingObject.CompareTo(dependentMovingObject) == 0)
                               dependentMovingObject.Geometry = geometry;
                         }
                      }
                   }
                }
             }
          }

          // all objects are moved along its own geometries only, now need to update their dependent object geometries
          foreach (var movingGroup in m_movingGroupsByGroupName.Values)
          {
             foreach (var pair in movingGroup)
             {
                var movingObject = pair.Key;
                var movingObjectGeometricallyDependentObjects = pair.Value;
                foreach (var movingObjects in movingObjectGeometricallyDependentObjects.Values)
                {
                   foreach (var ofobject in movingObjects)
                   {
                      // Each dependent's geometry is recomputed from the new geometry of the
                      // moving object it is linked to; this runs only after every moving object
                      // has been translated.
                      ofobject.Object.MoveGeometryByLinkObject(movingObject.Object,
                         movingObject.Geometry, ofobject.Geometry);

                      // need to update same object that is dependent for more than one objects
                      foreach (var comparableMovingGroup in m_movingGroupsByGroupName.Values)
                      {
                         foreach (var comparablePair in comparableMovingGroup)
                         {
                            var comparableMovingObject = comparablePair.Key;
                            var comparableMovingObjectGeometricallyDependentObjects = comparablePair.Value;
                            // A dependent linked to several moving objects, or also listed as a
                            // moving object, is matched by group name and OID. Every copy is given
                            // the latest recomputed geometry, so the dependent processed last
                            // decides the final shape.
                            if (comparableMovingObject.CompareTo(ofobject) == 0)
                               comparableMovingObject.Geometry = ofobject.Geometry;
                            foreach (
                               var comparableMovingObjects in
                                  comparableMovingObjectGeometricallyDependentObjects.Values)
                            {
                               foreach (var comparableOfobject in comparableMovingObjects)
                               {
                                  if (comparableOfobject.CompareTo(ofobject) == 0)
                                     comparableOfobject.Geometry = ofobject.Geometry;
                               }
                            }
                         }
                      }
                   }
                }
             }
          }

          // Stored as a copy so the next update measures its offset from this point.
          m_previousPosition = intermediatePoint.CreateCopy();
          DrawNetwork();
       }

       public void CompleteMoving(IPoint endPoint)
       {
          UpdateMovingNetworkAtPoint(endPoint);

          // Nothing is written when the final position equals the start position, so a click
          // without a drag creates no edit operation.
          if (!GeometryUtils.Equals(m_startPosition, m_previousPosition))
          {
             using (IFogProgressBar progressBar = new ArcMapStatusBarProgressBar(Context.Application.StatusBar))
             {
                var edition = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                try
                {
                   edition.StartEditing();

                   // get all selected object count
                   var allObjectCount = m_movingGroupsByGroupName.Sum(movingGroup => movingGroup.Value.Count);

                   // initialize progress bar
                   progressBar.Initialize(OperationName, allObjectCount);

                   // Collects IDs per group name for all stored objects, and reports them to the
                   // network in one call after every store.
                   var allMovedOids = new Dictionary<string, List<string>>();

                   // moving network objects
                   foreach (var pair in m_movingGroupsByGroupName)
                   {
                      var groupName = pair.Key;
                      var group = m_participatingGroupsByGroupName[groupName];
                      var movingGroup = pair.Value;
                      foreach (var movedGroupPair in movingGroup)
                      {
                         // set progress for any moved object
                         progressBar.Step();

                         var movingObject = movedGroupPair.Key;
                         var movingObjectGeometricallyDependentObjects = movedGroupPair.Value;

                         // The working geometry is projected back into the feature class's spatial
                         // reference before storing, undoing the map projection applied in
                         // StartMoving.
                         movingObject.Object.Geometry = movingObject.Geometry.Project(group.FeatureClass);
                         group.Group.StoreObject(movingObject.Object);

                         if (allMovedOids.ContainsKey(groupName))
                            allMovedOids[groupName].Add(movingObject.Object.ID);
                         else
                            allMovedOids.Add(groupName, new List<string> {movingObject.Object.ID});

                         foreach (var movedObjectPair in movingObjectGeometricallyDependentObjects)
                         {
                            var linkType = movedObjectPair.Key;
                            var movedLinkedObjects = movedObjectPair.Value;
                            // Link type keys are used as group names here, so every link type must
                            // have a participating group or the dictionary lookup throws.
                            var participatingGroup = m_participatingGroupsByGroupName[linkType];

                            var movedOids = new List<string>();
                            foreach (var movedLinkedObject in movedLinkedObjects)
                            {
                               // Connection-point dependents are neither stored nor reported;
                               // their recomputed geometry appears only in the preview.
                               if (linkType != StructureConstants.ConnectionPoints.ELEMENT_NAME)
                               {
                                  movedLinkedObject.Object.Geometry = movedLinkedObject.Geometry.Project(participatingGroup.FeatureClass);
                                  participatingGroup.Group.StoreObject(movedLinkedObject.Object);
                                  movedOids.Add(movedLinkedObject.Object.ID);
                               }
                            }
                            // A link type is added even when its list is empty; an ID can appear
                            // more than once if a dependent is linked to several moving objects.
                            if (allMovedOids.ContainsKey(linkType))
                               allMovedOids[linkType].AddRange(movedOids);
                            else
                               allMovedOids.Add(linkType, movedOids);
                         }
                      }
                   }

                   // calculating network level
                   Structure.Network.OnNetworkObjectsMoved(allMovedOids);

                   // All stores and the network update are committed as one named edit operation;
                   // any exception aborts the whole edit and is rethrown, which also skips the
                   // state reset below.
                   edition.StopEditing(OperationName);
                }
                catch (Exception)
                {
                   edition.AbortEditing();
                   throw;
                }
                // Cached fog objects are released only after a successful commit.
                Structure.ObjectGroupFactory.DisposeAllFogObjects();
             }
             Context.DefaultMapContext.Refresh();
          }

          // Clearing the state ends the move, so the DrawNetwork call that follows only updates
          // the screen.
          m_startPosition = null;
          m_previousPosition = null;
          m_movingGroupsByGroupName = null;
          DrawNetwork();
       }

       // ======= Utilities =======
       private void DrawNetwork()
       {
          // When no move is in progress, the screen update is the only effect.
          Context.DefaultMapContext.UpdateScreen();
          if (m_movingGroupsByGroupName != null)
          {
             var geometriesPerGroups = new Dictionary<string, List<IGeometry>>();
             // Only groups with a feature layer get a bucket. A dependent from a group without a
             // layer is not drawn below.
             foreach (var group in m_participatingGroupsByGroupName.Values)
                if (group.FeatureLayer != null)
                   geometriesPerGroups.Add(group.Name, new List<IGeometry>());

             foreach (var movingGroup in m_movingGroupsByGroupName)
             {
                var groupName = movingGroup.Key;
                var movedGroup = movingGroup.Value;
                foreach (var movedGroupPair in movedGroup)
                {
                   var movingObject = movedGroupPair.Key;
                   var movingObjectGeometricallyDependentObjects = movedGroupPair.Value;
                   // Every moving group has a bucket, because only groups with a feature layer
                   // become moving groups.
                   geometriesPerGroups[groupName].Add(movingObject.Geometry);
                   foreach (var linkType in movingObjectGeometricallyDependentObjects)
                   {
                      var linkedGroupName = linkType.Key;
                      var movedLinkedObjects = linkType.Value;
                      List<IGeometry> linkedGeometries;
                      if (!geometriesPerGroups.TryGetValue(linkedGroupName, out linkedGeometries))
                         continue;
                      foreach (var movedLinkedObject in movedLinkedObjects)
                         linkedGeometries.Add(movedLinkedObject.Geometry);
                   }
                }
             }

             foreach (var pairedGeometries in geometriesPerGroups)
             {
                var groupName = pairedGeometries.Key;
                var geometries = pairedGeometries.Value;
                // Each group is drawn in one call, using the default symbol of its layer; empty
                // buckets are skipped.
                if (geometries.Count > 0)
                   Context.DefaultMapContext.DrawGeometries(geometries, m_participatingGroupsByGroupName[groupName].Symbol);
             }
          }
       }

       public void Dispose()
       {
          Dispose(true);
       }

       /// <summary>
       /// Both paths drop the dictionaries. Only an explicit Dispose stops finalization and
       /// disposes the structure's fog objects; the finalizer path leaves other managed objects
       /// alone.
       /// </summary>
       private void Dispose(bool disposing)
       {
          m_movingGroupsByGroupName = null;
          m_participatingGroupsByGroupName = null;
          if (disposing)
          {
             GC.SuppressFinalize(this);
             if (Structure != null)
                Structure.ObjectGroupFactory.DisposeAllFogObjects();
          }
       }

       ~FogMoveFeatureStrategy()
       {
          Dispose(false);
       }
       // =========================

       // ======== Classes ========
       private sealed class ParticipatingGroup
       {
          public ParticipatingGroup(IFogObjectGroup group)
          {
             Group = group;
          }

          public IFogObjectGroup Group { get; private set; }
          public IFeatureClass FeatureClass { get; set; }
          public IFeatureLayer FeatureLayer { get; set; }
          public ISymbol Symbol { get; set; }

          public string Name
          {
             get
             {
                if (Group == null)
                   return string.Empty;
                return Group.GroupName;
             }
          }

          /// <summary>
          /// Only groups with a feature layer take part in selection snapshots, direct moving and
          /// drawing.
          /// </summary>
          public bool IsVisualizable
          {
             get
             {
                return FeatureLayer != null;
             }
          }

          /// <summary>
          /// Fills in the group step by step and stops at the first missing piece. With no data
          /// layer set or no feature class, the class, layer and symbol all stay null. A class
          /// without a layer can still store objects but is not visualizable.
          /// </summary>
          public static ParticipatingGroup CreateNewParticipatingGroup(IFogObjectGroup group, IFogStructure projectStructure)
          {
             var participatingGroup = new ParticipatingGroup(group);
             var groupName = group.GroupName;
             // try to get feature class from structure and initialize structure of objects
             var dataLayerSet = (IFogDataLayerSet)projectStructure[groupName];
             if (dataLayerSet != null)
             {
                var featureClass = dataLayerSet.ESRIFeatureClass;
                if (featureClass != null)
                {
                   participatingGroup.FeatureClass = featureClass;

                   // try to get feature layer from structure and initialize symbol of objects
                   var featureLayer = dataLayerSet.ESRIFeatureLayer;
                   if (featureLayer != null)
                   {
                      participatingGroup.FeatureLayer = featureLayer;
                      // The layer's default symbol is captured once here and is used for every
                      // preview of this group.
                      participatingGroup.Symbol = featureLayer.GetDefaultSymbol();
                   }
                }
             }
             return participatingGroup;
          }
       }

       /// <summary>
       /// Identifies a working copy by group name plus OID; Geometry is the mutable map-projected
       /// copy that the move updates.
       /// </summary>
       private sealed class MovingObject : IComparable, IComparable<MovingObject>
       {
          public MovingObject(IFogObject obj, IGeometry geometry)
          {
             Object = obj;
             Geometry = geometry;
          }

          public IFogObject Object { get; private set; }
          public IGeometry Geometry { get; set; }

          public int CompareTo(object obj)
          {
             return CompareTo(obj as MovingObject);
          }

          /// <summary>
          /// Zero means same group name and same OID; a null argument or a different group always
          /// gives -1, so callers use it only as an equality test. Example: OIDs 7 and 4 in the
          /// same group give 3.
          /// </summary>
          public int CompareTo(MovingObject other)
          {
             if (other != null)
                if (Object.Group.GroupName == other.Object.Group.GroupName)
                   return Object.OID - other.Object.OID;
             return -1;
          }
       }

       /// <summary>
       /// MovingObject does not override Equals or GetHashCode, so keys are matched by reference
       /// and lookups must use the same instance.
       /// </summary>
       private class MovingGroup : Dictionary<MovingObject, MovingGeometricallyDependentObjects>
       {
       }

       /// <summary>
       /// Maps a link type, which is also a group name, to the dependents of that type.
       /// </summary>
       private class MovingGeometricallyDependentObjects : Dictionary<string, List<MovingObject>>
       {
       }
       // =========================
    }
}
