/*
 * Builds and refreshes a longitudinal profile dataset of manholes and pipes. A caller first sets a
 * non-null CurrentProject, then the pipe and node element descriptions, then calls
 * CreateNewProfileDataset and FillContentFromPathSelection, or UpdateProfileNetwork later on. A
 * refresh re-reads each manhole, pipe and attached structure from its feature class with an "IN"
 * query over their IDs or OIDs, and hands every matching feature to the project's profile elements
 * updater. After the contents change, the pipe geometries are chained into one profile path that
 * is stored on the dataset, and a copy of that path drives the crossing-pipes step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.GraphControls.ConstructPrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls.Management.ProfileAdapting
{
   public class ProfileDatasetConstructor
   {
      #region Private Variables

      /// <summary>
      /// Assigned only through CurrentProject; assigning null keeps m_appContext and the updater
      /// from the previously assigned project.
      /// </summary>
      private ICalveNia m_currentProject;
      private IFogElement m_nodeElement;
      private IFogElement m_pipeElement;
      /// <summary>
      /// Rebuilt from the project's application configuration on every non-null project assignment;
      /// CurrentMapSpatialReference is its only reader.
      /// </summary>
      private ApplicationContext m_appContext;

      #endregion Private Variables

      #region Constructors

      public ProfileDatasetConstructor()
      {
         // Gives a usable empty dataset before any project is known, so ProfileDatasetObject is
         // not null right after construction.
         ProfileDatasetObject = CreateDefaultProfileDataset();
      }

      #endregion Constructors

      #region Public Properties

      #region General

      public ICalveNia CurrentProject
      {
         get { return m_currentProject; }
         set
         {
            m_currentProject = value;

            if (m_currentProject != null)
            {
               m_appContext = new ApplicationContext(
                  m_currentProject.ConfigurationManager.Application);
               // The updater comes from the project's GUI configuration, and it must be in place
               // before the two element-description setters below run.
               ProfileElementsUpdater = m_currentProject.GuiConfiguration.ProfileElementsUpdater;
            }
         }
      }

      public IFogElement PipesClassDescription
      {
         get { return m_pipeElement; }
         set
         {
            m_pipeElement = value;
            // ProfileElementsUpdater is set only by the CurrentProject setter, so a non-null
            // project must be assigned before this property, or the updater is null here.
            ProfileElementsUpdater.PipeElement = m_pipeElement;
         }
      }

      public IFogElement NodesClassDescription
      {
         get { return m_nodeElement; }
         set
         {
            m_nodeElement = value;
            // Has the same precondition as PipesClassDescription: a non-null project must already
            // be assigned.
            ProfileElementsUpdater.NodeElement = m_nodeElement;
         }
      }

      public ILongitudinalProfileDataset ProfileDatasetObject { get; set; }

      #endregion General

      #region Private Properties

      /// <summary>
      /// Holds the chained pipe path built by UpdateProfilePath. The same object is stored as the
      /// dataset's LongitudinalPath and passed to the crossing-pipes constructor.
      /// </summary>
      private IPath ProfilePath { get; set; }

      private ILongitudinalProfileElementsUpdater ProfileElementsUpdater { get; set; }

      #endregion Private Properties

      #endregion Public Properties

      #region Public Methods

      /// <summary>
      /// Creates a new <see cref="LongitudinalProfileDataset"/> instance.
      /// </summary>
      public void CreateNewProfileDataset()
      {
         // Replaces the current dataset, so any manholes and pipes added before are no longer
         // reachable through ProfileDatasetObject.
         ProfileDatasetObject = InstantiateProfileDataset();
         InitializeDataset();
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Creates a new <see cref="LongitudinalProfileDataset"/> instance.
      /// </summary>
      /// <returns>
      /// The new instance.
      /// </returns>
      private ILongitudinalProfileDataset InstantiateProfileDataset()
      {
         // Without a project there is no updater to ask, so a plain default dataset is used and
         // InitializeDataset leaves it without a values provider.
         if (CurrentProject == null)
         {
             return CreateDefaultProfileDataset();
         }

         return ProfileElementsUpdater.CreateNewProfileDataset();
      }

      internal static ILongitudinalProfileDataset CreateDefaultProfileDataset() 
      {
         return new LongitudinalProfileDataset();
      }

      private ISpatialReference CurrentProjectSpatialReference
      {
         get
         {
            if (m_currentProject == null)
            {
               return null;
            }

            return m_currentProject.Structure.CalculationSpatialReference;
         }
      }

      private ISpatialReference CurrentMapSpatialReference
      {
         get
         {
            if (m_currentProject == null)
            {
               return null;
            }

            // m_appContext is set in the same setter that sets m_currentProject, so it is
            // available whenever the project is non-null.
            return m_appContext.FocusMap.SpatialReference;
         }
      }

      private void InitializeDataset()
      {
         if (CurrentProject == null)
         {
            return;
         }

         ProfileDatasetObject.ValuesProvider = CurrentProject.Structure.ProfileValuesProvider;
      }

      /// <summary>
      /// Appends to the existing lists rather than replacing them, so calling this twice on the
      /// same dataset duplicates entries; an element that is not a manhole or pipe object makes
      /// Cast throw.
      /// </summary>
      public void FillContentFromPathSelection(IFogNetworkPath pathSelection)
      {
         ProfileDatasetObject.Manholes.AddRange(pathSelection.Manholes.Cast<IManholeObject>());
         ProfileDatasetObject.Pipes.AddRange(pathSelection.Pipes.Cast<IPipeObject>());

         // The path is built after the pipes are added because UpdateProfilePath walks
         // ProfileDatasetObject.Pipes, and the crossing pipes are computed from that path.
         IPath projectProfilePath = UpdateProfilePath();
         UpdateCrossingPipes(projectProfilePath);

         ProfileElementsUpdater.UpdateManholeAndPipeSystem(
            ProfileDatasetObject.Manholes,
            ProfileDatasetObject.Pipes);
      }

      internal void UpdateProfileNetwork()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         // An empty dataset has no IDs to put in the "IN" queries, so nothing is refreshed.
         if (profileDataset.IsEmpty)
         {
            return;
         }

         // Manholes are refreshed before pipes, and the path is rebuilt only after
         // UpdateProfilePipes has adjusted pipe orientations, because UpdateProfilePath reads
         // IsReverseOrientation.
         UpdateProfileManholes();
         UpdateProfilePipes();
         UpdateProfileStructures();

         ProfileElementsUpdater.UpdateManholeAndPipeSystem(
            profileDataset.Manholes,
            profileDataset.Pipes);

         IPath projectProfilePath = UpdateProfilePath();
         UpdateCrossingPipes(projectProfilePath);        
      }

      private void UpdateProfileManholes()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         // The query text has the form "<ESRI field name> IN (<list>)", with the list taken from
         // the dataset's manhole objects.
         string nodesListString = profileDataset.Manholes.GetObjectString();
         string faceIdFieldName = m_nodeElement.Fields.FaceIDFieldName;

         IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
            String.Empty,
            String.Format(
               "{0} IN ({1})",
               m_nodeElement.Fields.FindESRIName(faceIdFieldName),
               nodesListString));

         using (FOGCursor structureCursor = FOGCursor.MakeSearchCursor(
            m_nodeElement.ESRIFeatureClass,
            queryFilter,
            true))
         {
            foreach (IFeature feature in structureCursor.Features)
            {
               // A null value, or a value that is not a string, gives null through "as", and that
               // feature is skipped.
               string manholeId = GdbUtils.GetRowValue(feature, m_nodeElement, faceIdFieldName) as string;

               if (!String.IsNullOrEmpty(manholeId))
               {
                  // One ID can occur at several positions in the profile, for example when the
                  // path passes a manhole twice, so every occurrence is updated from the same
                  // feature.
                  foreach (IIndexedConstructObject<IManholeObject> manholeObject in profileDataset.Manholes.FindAllById(manholeId))
                  {
                     ProfileElementsUpdater.UpdateManholeObject(manholeObject.ConstructObject, feature);
                  }
               }
            }
         }
      }

      private void UpdateProfilePipes()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         string pipesListString = profileDataset.Pipes.GetObjectString();
         string faceIdFieldName = m_pipeElement.Fields.FaceIDFieldName;

         IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
            String.Empty,
            String.Format(
               "{0} IN ({1})",
               m_pipeElement.Fields.FindESRIName(faceIdFieldName),
               pipesListString));

         using (FOGCursor structureCursor = FOGCursor.MakeSearchCursor(
            m_pipeElement.ESRIFeatureClass,
            queryFilter,
            true))
         {
            foreach (IFeature feature in structureCursor.Features)
            {
               string pipeId = m_pipeElement.GetRowValue<string>(feature, faceIdFieldName);

               if (!String.IsNullOrEmpty(pipeId))
               {
                  foreach (IIndexedConstructObject<IPipeObject> pipeObject in profileDataset.Pipes.FindAllById(pipeId))
                  {
                     IPipeObject pipeObj = pipeObject.ConstructObject;
                     ProfileElementsUpdater.UpdatePipeObject(pipeObj, feature);

                     // The pipe's index in the profile picks the manhole at the same position, so
                     // pipe i is taken to start at manhole i. For manholes [M1, M2] and pipe 0
                     // with FromManholeID M2, the pipe runs against the profile and is inverted.
                     IManholeObject manhole = profileDataset.Manholes[pipeObject.Index];
                     if (pipeObj.FromManholeID != manhole.ID)
                     {
                        pipeObj.InvertOrientation();
                     }
                  }
               }
            }
         }
      }

      private void UpdateProfileStructures()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         // Structures are grouped by type so that each feature class is queried once, with all of
         // its OIDs in a single "IN" clause.
         StructuresByTypeDictionary structuresByType = CollectAllExistingStructuresInDataset(profileDataset);

         foreach (string structureName in structuresByType.Keys)
         {
            UpdateStructuresOfType(structuresByType, structureName);
         }
      }

      /// <summary>
      /// Collects the structures of every manhole and every pipe, keyed first by structure type and
      /// then by OID.
      /// </summary>
      private static StructuresByTypeDictionary CollectAllExistingStructuresInDataset(ILongitudinalProfileDataset longitudinalProfileDataset)
      {
         StructuresByTypeDictionary structuresByType = new StructuresByTypeDictionary();
         
         foreach (IManholeObject manholeObject in longitudinalProfileDataset.Manholes)
         {
            foreach (IStructureObject structureObject in manholeObject.Structures)
            {
               structuresByType.Add(structureObject);
            }
         }

         foreach (IPipeObject pipeObject in longitudinalProfileDataset.Pipes)
         {
            foreach (IStructureObject structureObject in pipeObject.Structures)
            {
               structuresByType.Add(structureObject);
            }
         }

         return structuresByType;
      }

      private void UpdateStructuresOfType(StructuresByTypeDictionary structuresByType, string structureElementName)
      {
         StructuresByOidDictionary structuresByOid = structuresByType[structureElementName];

         string structureOidString = FOGCursor.CreateCommaSeparatedList(structuresByOid.Keys);

         // The structure's Type string serves as the element name that looks up its feature class
         // in the project structure.
         IFogElement structureElement = CurrentProject.Structure[structureElementName];

         IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
            String.Empty,
            String.Format(
               "{0} IN ({1})",
               structureElement.Fields.OIDFieldName,
               structureOidString));

         using (FOGCursor structureCursor = FOGCursor.MakeSearchCursor(
            structureElement.ESRIFeatureClass,
            queryFilter,
            true))
         {
            foreach (IFeature feature in structureCursor.Features)
            {
               int currentOid = feature.OID;
               // Skips any feature whose OID was not collected from the dataset.
               if (structuresByOid.ContainsKey(currentOid))
               {
                  ProfileElementsUpdater.UpdateStructureObject(
                     structuresByOid[currentOid],
                     feature,
                     structureElement);
               }
            }
         }
      }

      private IPath UpdateProfilePath()
      {
         // A new path is created on every call, in the spatial reference of the pipe feature
         // class.
         ProfilePath = new PathClass()
         {
            SpatialReference = GdbUtils.GetSpatialReference(m_pipeElement.ESRIFeatureClass)
         };

         ISegmentCollection profileSegments = (ISegmentCollection)ProfilePath;

         foreach (IPipeObject pipeObject in ProfileDatasetObject.Pipes)
         {
            IGeometryCollection pipeGeometry =
               (IGeometryCollection)GeometryUtils.CreateCopy<IGeometry>(pipeObject.AssociatedGeometry);
            // Only the first part of each pipe's geometry is taken into the profile path.
            IPath pipePath = (IPath)pipeGeometry.get_Geometry(0);

            // The path is reversed when exactly one of the two flags is set. When both are true,
            // or both are false, the digitized direction already matches the profile.
            if (pipeObject.IsReverseOrientation ^ pipeObject.IsPipeDigitizedAgainstLogicalDirection)
            {
               pipePath.ReverseOrientation();
            }

            // Segments are appended in dataset pipe order, so the path runs from the first pipe to
            // the last.
            profileSegments.AddSegmentCollection(
               GeometryUtils.CreateCopy<IPath>(pipePath) as ISegmentCollection);
         }

         // The copy is taken before the projection step. ProfilePath is passed to Project with the
         // calculation spatial reference and then stored on the dataset.
         IPath profilePathCopy = GeometryUtils.CreateCopy<IPath>(ProfilePath);
         GeometryUtils.Project<IPath>(ProfilePath, CurrentProjectSpatialReference);
         ProfileDatasetObject.LongitudinalPath = ProfilePath;

         return profilePathCopy;
      }

      private void UpdateCrossingPipes(IPath profilePathInProjectSR)
      {
         // The crossing-pipes constructor gets the stored ProfilePath as well as the copy passed
         // in. Because it also reads CurrentProject.Structure, it needs a non-null project.
         ProfileCrossingPipesConstructor pipesConstructor = new ProfileCrossingPipesConstructor()
         {
            Structure = CurrentProject.Structure,
            CurrentMapSpatialReference = CurrentMapSpatialReference,
            ProfileDatasetObject = ProfileDatasetObject,
            ProfileElementsUpdater = ProfileElementsUpdater,
            ProfilePath = ProfilePath,
         };

         pipesConstructor.UpdateCrossingPipes(profilePathInProjectSR);
      }

      #endregion Private Methods

      #region Inner Classes

      /// <summary>
      /// StructuresByOidDictionary
      /// </summary>
      private class StructuresByOidDictionary : Dictionary<int, IStructureObject>
      {
      }

      /// <summary>
      /// StructuresByTypeDictionary
      /// </summary>
      private class StructuresByTypeDictionary : Dictionary<string, StructuresByOidDictionary>
      {
         /// <summary>
         /// Creates the per-type dictionary on first use of a type. A structure whose OID is
         /// already present under that type replaces the earlier entry, so a structure shared by a
         /// manhole and a pipe is kept once.
         /// </summary>
         public void Add(IStructureObject structure)
         {
            StructuresByOidDictionary structureDict;
            if (!TryGetValue(structure.Type, out structureDict))
            {
               this[structure.Type] = structureDict = new StructuresByOidDictionary();
            }

            structureDict[structure.OID] = structure;
         }
      }

      #endregion Inner Classes

   }
}
