/*
 * Map tool that identifies network objects under a click or a dragged rectangle and opens the
 * matching object editor. OnClicked starts a rectangle selection and switches the longitudinal
 * profile chart to mode NONE. OnDeactivate ends that selection and puts the chart back to
 * VERT_HORZ. When a selection ends, OnStopSelect turns a click into a small circle, then calls
 * PopulateObjectNameSelection group by group to collect the hits into one FOGObjectNameSelection.
 * Last, it opens a single editor directly or lets the user pick from an intermediate form.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.ArcGisSystem.MapUtils;
using FOG.Interfaces;
using FOG.Project;
using s = FOG.Extension.Properties.Resources;
using StructureConstants = FOG.Interfaces.StructureConstants;

#endregion

namespace FOG.Extension.Network.Identify
{
    #region Class Definition

    [ClassInterface(ClassInterfaceType.None)]
    [Guid(GUID)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    public sealed class ObjectInfoTool : FOGMxTool
    {
        /// <summary>
        /// These two constants feed the ProgId and Guid attributes above, so they are the tool's
        /// COM identity.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Network.ObjectInfoTool";
        public const string GUID = "56A1E79B-7262-41fb-9F54-1ABFDA1D761B";

        public ObjectInfoTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "FOG.Extension.Network.Design.res.ObjectInfoTool.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_ObjectInfoTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip((ProjectTypes) (-1), new[] {s.OBJECT_INFO_TOOL});
        }

        protected override void OnClicked()
        {
            // A new selection is made on each activation and kept in m_mapSelection until
            // OnDeactivate breaks it off. This tool is handed over as the selection tool.
            m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this as IFOGMapSelectionTool);
            try
            {
                // The profile window may not exist. Any failure while reaching it is swallowed, so
                // the tool still activates.
                IDockableWindow dockableWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
                if (dockableWindow != null)
                {
                    ((ILongitudalProfileDialog) dockableWindow.UserData).Mode = FogChartToolCode.NONE;
                }
            }
            catch (Exception)
            {
            }
        }

        public override bool OnDeactivate()
        {
            // A pending selection is stopped and dropped before deactivating, so it cannot outlive
            // the tool.
            if (m_mapSelection != null)
            {
                m_mapSelection.BreakSelect();
                m_mapSelection = null;
            }
            try
            {
                // The check for CurrentProject guards deactivation after the project is gone. The
                // chart mode is only restored when the profile window exists.
                if (CurrentProject != null)
                {
                    IDockableWindow dockableWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
                    if (dockableWindow != null)
                    {
                        ((ILongitudalProfileDialog) dockableWindow.UserData).Mode = FogChartToolCode.VERT_HORZ;
                    }
                }
            }
            catch (Exception)
            {
            }
            return base.OnDeactivate();
        }

        /// <summary>
        /// Runs when a selection finishes. All errors are caught here and shown as full exception
        /// text.
        /// </summary>
        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                if (CurrentProject != null)
                {
                    // Check selection -> from line or rectangle
                    IEnvelope envelope = selection.Envelope;
                    // A pure line selection, with zero width and nonzero height or the reverse, is
                    // ignored. For example, an envelope 0 wide and 5 high returns at once.
                    if (envelope.Width == 0 && envelope.Height > 0 || envelope.Width > 0 && envelope.Height == 0) return;
                    // A plain click gives a zero-size envelope. It becomes a circle whose radius
                    // is the map distance of 7 screen pixels along X. If 7 pixels span 3.5 map
                    // units, the radius is 3.5.
                    if (envelope.Width == 0 && envelope.Height == 0)
                    {
                        var radius = Math.Abs(Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X -
                                              Context.DefaultMapContext.GetMapPointFromMouseCoord(7, 0).X);
                        // With a zero-size envelope, UpperLeft is the clicked point itself, so the
                        // buffer is centred on the click.
                        selection = ((ITopologicalOperator) selection.Envelope.UpperLeft).Buffer(radius);
                    }

                    // The selection is calibrated against the manholes element's spatial reference
                    // before any group is queried.
                    GeometryUtils.Calibrate(selection,
                        CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference);

                    // Get objects in order
                    var manholeGroupNameIndex = -1;
                    // Each index holds the number of hits PopulateObjectNameSelection added for
                    // that group. -1 means the group was never scanned, and 1 means exactly one
                    // object was hit.
                    var pipeGroupNameIndex = -1;

                    // A null list means no layer filter, so every object group is identifiable.
                    IList<string> identifiableLayers = CurrentProject.Structure.IdentifiableLayerCases.SelectedList;
                    IFOGObjectNameSelection objectNameSelection = new FOGObjectNameSelection();

                    IEnumerable<IFogObjectGroup> identifiableObjectGroups;
                    if (identifiableLayers == null)
                        identifiableObjectGroups = CurrentProject.Structure.ObjectGroupFactory.Groups.Select(
                            objectGroup => objectGroup);
                    else
                        identifiableObjectGroups =
                            CurrentProject.Structure.ObjectGroupFactory.Groups.Where(
                                objectGroup => identifiableLayers.Contains(objectGroup.GroupName));

                    // Groups are scanned in factory order. The loop stops as soon as exactly one
                    // manhole is found. It stops on exactly one pipe only if manholes were already
                    // scanned, so later groups are then never queried.
                    foreach (var objectGroup in identifiableObjectGroups)
                    {
                        // The parent group name is passed so a hit in a child group can replace
                        // the parent's entry for the same ID.
                        var index = PopulateObjectNameSelection(selection, objectNameSelection, objectGroup.GroupName,
                            objectGroup.ParentGroupName);
                        if (objectGroup.GroupName == StructureConstants.Manholes.ELEMENT_NAME)
                        {
                            manholeGroupNameIndex = index;
                            if (index == 1)
                                break;
                        }
                        if (objectGroup.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
                        {
                            pipeGroupNameIndex = index;
                            if (index == 1 && manholeGroupNameIndex >= 0)
                                break;
                        }
                    }

                    var catchmentElementNames = CurrentProject.Structure.Catchment.FOGCatchmentElementNames;

                    // This extra search runs only when neither exactly one manhole nor exactly one
                    // pipe was hit.
                    if (manholeGroupNameIndex != 1 && pipeGroupNameIndex != 1)
                    {
                        // Extra elements must exist and allow group editing. They must also have
                        // no entries yet and must not be catchment elements, which are handled
                        // next.
                        var fogElements = identifiableObjectGroups
                            .Select(objectGroup => new { objectGroup, fogElement = CurrentProject.Structure[objectGroup.GroupName] })
                            .Where(
                                e =>
                                    e.fogElement != null && e.fogElement.IsAllowGroupEditing &&
                                    objectNameSelection.GetAllFromGroup(e.fogElement.InternalName) == null &&
                                    !catchmentElementNames.Contains(e.fogElement.InternalName))
                            .Select(e => e.fogElement);

                        // These elements have no parent group, so nothing is removed when their
                        // hits are added.
                        foreach (var fogElement in fogElements)
                            PopulateObjectNameSelection(selection, objectNameSelection, fogElement.InternalName, null);
                        IEnumerable<string> objectGroupNames;
                        // Catchment elements obey the same layer filter as the object groups.
                        if (identifiableLayers != null)
                            objectGroupNames = catchmentElementNames.Where(catchmentElementName => identifiableLayers.Contains(catchmentElementName));
                        else
                            objectGroupNames = catchmentElementNames;
                        foreach (var objectGroupName in objectGroupNames)
                        {
                            var index = PopulateObjectNameSelection(selection, objectNameSelection, objectGroupName, null);
                            // The fallback lookup below applies only to Mud projects, and only
                            // while the selection is still completely empty. In every other case
                            // the loop moves on.
                            if (CurrentProject.ProjectType != ProjectTypes.Mud || objectNameSelection.GroupNames.Count != 0)
                                continue;
                            var objects = objectNameSelection.GetAllFromGroup(objectGroupName);
                            // If a "MainD" object was already collected for this group, no table
                            // lookup is needed.
                            if (objects != null && objects.Get("MainD") != null)
                                continue;
                            var fogElement = CurrentProject.Structure[objectGroupName];
                            // The workspace supplies its own UPPER function name, so the ID
                            // comparison below does not depend on letter case.
                            var sqlSyntax = (ISQLSyntax)CurrentProject.Structure.Workspace;
                            var substringFunctionName = sqlSyntax.GetFunctionName(esriSQLFunctionName.esriSQL_UPPER);
                            // This matches rows whose face ID field, after the workspace's
                            // UPPER function, equals "MAIND".
                            var queryFilter = GdbUtils.CreateQueryFilter(
                                FOGCursor.MakeFieldsList(fogElement, true, false, fogElement.Fields.FaceIDFieldName),
                                string.Format("{0}({1})='{2}'", substringFunctionName,
                                fogElement.Fields.FaceIDField.ESRIName, "MainD".ToUpper()));
                            // Only the first matching row is added, and the cursor is disposed
                            // even if reading it throws.
                            var rowsEnum = FOGCursor.MakeSearchCursor(fogElement.ESRITable, queryFilter, true);
                            try
                            {
                                if (rowsEnum.GetNext())
                                {
                                    var id = (string)GdbUtils.GetRowValue((IRowBuffer)rowsEnum.CurrentRow, fogElement.Fields.FaceIDField.ESRIIndex);
                                    var objectName = fogElement.FogObjectGroup.CreateObjectName(id, rowsEnum.CurrentRow.OID);
                                    objectNameSelection.Add(objectName);
                                }
                            }
                            finally
                            {
                                rowsEnum?.Dispose();
                            }
                            // The query filter is a COM object and is released explicitly once the
                            // cursor is done.
                            CommonUtils.ReleaseComObject(queryFilter);
                        }
                    }
                    // Nothing hit means nothing to show, so the method returns silently.
                    if (objectNameSelection.GroupNames.Count <= 0) return;
                    // One group with one object opens that object's editor straight away, with no
                    // chooser.
                    if (objectNameSelection.GroupNames.Count == 1)
                    {
                        var name = objectNameSelection.GroupNames[0];
                        IFOGGroupObjectNamesList children = objectNameSelection.GetAllFromGroup(name);
                        if (children.Count == 1)
                        {
                            CurrentProject.Structure.Editors.Show(null, name, children[0].OID);
                            return;
                        }
                    }
                    // Exactly one manhole wins over every other hit. For example, one manhole and
                    // three pipes opens the manhole editor. A single pipe wins only when manholes
                    // were not exactly one.
                    if (manholeGroupNameIndex == 1)
                    {
                            var children = objectNameSelection.GetAllFromGroup(StructureConstants.Manholes.ELEMENT_NAME);
                            var child = children[0];
                        CurrentProject.Structure.Editors.Show(null, StructureConstants.Manholes.ELEMENT_NAME, child.OID);
                    }
                    else if (pipeGroupNameIndex == 1)
                    {
                            var children = objectNameSelection.GetAllFromGroup(StructureConstants.Pipes.ELEMENT_NAME);
                            var child = children[0];
                        CurrentProject.Structure.Editors.Show(null, StructureConstants.Pipes.ELEMENT_NAME, child.OID);
                    }
                    else
                    {
                        // In every other case the user picks from the intermediate form. An editor
                        // opens only after OK with a nonempty group name and an OID of at least 0.
                        var frm = new FOGIntermediateIdentifyForm(CurrentProject, objectNameSelection);
                        try
                        {
                            if (frm.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
                            {
                                // Pending window messages are processed after the dialog closes
                                // and before the editor opens.
                                Application.DoEvents();
                                if (!string.IsNullOrEmpty(frm.SelectedGroupName) && frm.SelectedOid > -1)
                                {
                                    CurrentProject.Structure.Editors.Show(null, frm.SelectedGroupName, frm.SelectedOid);
                                }
                            }
                        }
                        finally
                        {
                            // The form is disposed whatever the dialog result.
                            frm?.Dispose();
                        } 
                    }
                }
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        /// <summary>
        /// Adds the objects of one element that intersect the selection and returns how many were
        /// added. The count is 0 when the element, its object group or its ID field is missing. On
        /// an exception it shows a not-selectable message and returns the count reached so far.
        /// </summary>
        private int PopulateObjectNameSelection(IGeometry selectionGeometry,
            IFOGObjectNameSelection objectNameSelection, string fogElementName, string fogParentElementName)
        {
            var result = 0;
            var fogElement = CurrentProject.Structure[fogElementName];
            if (fogElement != null)
            {
                var idFieldIndex = fogElement.Fields.FaceIDField.ESRIIndex;
                if (fogElement.FogObjectGroup != null && idFieldIndex > -1)
                    try
                    {
                        // The geometry is copied before projecting, so the caller's geometry keeps
                        // its own spatial reference for the groups that follow.
                        selectionGeometry = GeometryUtils.CreateCopy(selectionGeometry);
                        GeometryUtils.Project(selectionGeometry, fogElement.ESRISpatialReference);

                        // The field list includes the ID field and the shape, and the filter keeps
                        // every feature whose shape intersects the selection.
                        var spatialFilter = GdbUtils.CreateSpatialFilter(
                            FOGCursor.MakeFieldsList(fogElement, true, true, fogElement.Fields.FaceIDFieldName),
                            string.Empty, selectionGeometry, fogElement.Fields.ShapeFieldName,
                            esriSpatialRelEnum.esriSpatialRelIntersects);

                        using (var rowsEnum = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, spatialFilter, true))
                        {
                            IEnumerable<IFOGObjectName> objectNames;
                            // With a nonempty selection geometry, features with empty shapes are
                            // skipped. Otherwise every returned row is kept.
                            if (!GeometryUtils.IsNullOrEmpty(selectionGeometry))
                                objectNames = rowsEnum.Features
                                    .Where(feature => !GeometryUtils.IsNullOrEmpty(feature.Shape))
                                    .Select(feature => new {feature, id = GdbUtils.GetRowValue(feature, idFieldIndex).ToString()})
                                    .Select(e => fogElement.FogObjectGroup.CreateObjectName(e.id, e.feature.OID));
                            else
                                objectNames = rowsEnum.Features
                                        .Select(feature => new {feature, id = GdbUtils.GetRowValue(feature, idFieldIndex).ToString()})
                                        .Select(e => fogElement.FogObjectGroup.CreateObjectName(e.id, e.feature.OID));

                            foreach (var objectName in objectNames)
                            {
                                // A child hit removes the parent group's entry with the same ID,
                                // so each object is listed once. If the parent holds "A12" and a
                                // child row has ID "A12", only the child remains.
                                if (!string.IsNullOrEmpty(fogParentElementName))
                                {
                                    var objects = objectNameSelection.GetAllFromGroup(fogParentElementName);
                                    if (objects != null)
                                    {
                                        var parentObject = objects.Get(objectName.ID);
                                        if (parentObject != null)
                                            objects.Remove(parentObject);
                                    }
                                }
                                objectNameSelection.Add(objectName);
                                // The count includes every added name, which is what the callers
                                // compare with 1.
                                ++result;
                            }
                        }
                        // The spatial filter is a COM object and is released after the cursor is
                        // disposed.
                        CommonUtils.ReleaseComObject(spatialFilter);
                    }
                    catch (Exception)
                    {
                        CommonUtils.ShowErrorMessage(null,
                            string.Format(s.ERROR_ITEM_NOT_SELECTABLE, fogElement.DBName));
                    }
            }
            return result;
        }
    }

    #endregion
}
