/*
 * Cuts a smaller project out of a source project by copying its content into a separate target
 * project. CutTo checks the target and makes sure there is a progress bar. It then rebuilds the
 * target's spatial indices with the source grid sizes, and afterwards copies the content inside
 * one edit session on the target workspace. The content copy has three stages: whole tables that
 * do not depend on the network, then the selected network objects together with their dependent
 * objects, then catchments and project-type specific data, which are left to subclasses.
 * TargetProject is set only by CutTo, and every later step reads it, so the protected copy helpers
 * are meant to run within a CutTo call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.ProjectManagement;

namespace FOG.Project
{
    /// <summary>
    /// A project content cutter removes parts of a project content
    /// to arrive in a smaller project.
    /// Implementations have to address the network members for the different project types.
    /// </summary>
    public abstract class CalveNiaContentCutter
    {
        /// <summary>
        /// Gets or sets the calvenia to cut content out from.
        /// </summary>
        /// <value>Calvenia to cut content out from.</value>
        public ICalveNia SourceProject { get; set; }

        /// <summary>
        /// Gets the source project's structure.
        /// </summary>
        /// <value>The source project's structure.</value>
        protected IFogStructure SourceStructure
        {
            // Reads SourceProject on every access, so SourceProject must be assigned before CutTo
            // is called.
            get { return SourceProject.Structure; }
        }

        /// <summary>
        /// Optional. CutTo replaces null with a DummyProgressBar and disposes whatever bar is set
        /// when the cut ends, including one supplied by the caller.
        /// </summary>
        public IFogProgressBar ProgressBar
        { get; set; }

        /// <summary>
        /// Gets the target calvenia to copy the cutted project content to.
        /// </summary>
        /// <value>Calvenia to copy the cutted project content to.</value>
        protected ICalveNia TargetProject { get; private set; }

        /// <summary>
        /// Gets the target project's structure.
        /// </summary>
        /// <value>The target project's structure.</value>
        protected IFogStructure TargetStructure
        {
            // Valid only after CutTo has assigned TargetProject.
            get { return TargetProject.Structure; }
        }

        #region Methods

        /// <summary>
        /// Copies all network dependend content of the source project into the target project.
        /// </summary>
        /// <param name="other">The calvenia to cut the project content to.</param>
        /// <param name="options">The options used while making the cut.</param>
        /// <exception cref="CalveNiaManagementException">
        /// If <paramref name="other"/> is <c>null</c> or equal to the project containing the content.
        /// </exception>
        public void CutTo(ICalveNia other, CutProjectOptions options)
        {
            // Assigned before validation, so TargetProject keeps the rejected value when an
            // exception is thrown.
            TargetProject = other;
            if (TargetProject == null)
            {
                throw new CalveNiaManagementException(Resources.CUT_PROJECT_MISSING_TARGET_PROJECT);
            }
            // The same project cannot be the target because CopyTablesIntoStructure clears each
            // target table before filling it, which would empty the very tables it reads from.
            if (SourceProject.Equals(TargetProject))
            {
                throw new CalveNiaManagementException(Resources.CUT_PROJECT_TARGET_PROJECT_EQUALS_CURRENT);
            }

            //at least display a useless progress bar
            if (ProgressBar == null)
            {
                ProgressBar = new DummyProgressBar();
            }

            // The bar is disposed when the cut ends, whether it succeeds or throws.
            using (ProgressBar)
            {
                try
                {
                    //Step 1 - Improve spatial indices of target layers
                    TryCopySpatialIndices();

                    //Step 2 - Copy content
                    CopyContent(options);
                }
                finally
                {
                    // ArcObjects cursors, rows and buffers are COM objects held by runtime
                    // wrappers. Collecting, waiting for finalizers and collecting again lets those
                    // wrappers release their geodatabase references after the cut.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    System.GC.Collect();
                }
            }
        }

        /// <summary>
        /// Does nothing when the two map spatial references differ, because the source grid sizes
        /// would not fit a target in another projection. Source layers are hidden while indices are
        /// rebuilt and restored in finally.
        /// </summary>
        private void TryCopySpatialIndices()
        {
            ESRI.ArcGIS.Geometry.ISpatialReference sourceMapSpatialRef = SourceProject.Metadata.MapSpatialReference;
            ESRI.ArcGIS.Geometry.ISpatialReference targetMapSpatialRef = TargetProject.Metadata.MapSpatialReference;
            if (!FOG.Common.GeometryUtils.AreCoordinateSystemsEqualNoPrecisionControl(
                sourceMapSpatialRef, targetMapSpatialRef))
            {
                //target shall be created in another map projection
                return;
            }
            FogSpatialIndexOptimizer spatialIndexOptimizer = new FogSpatialIndexOptimizer();

            //Disable layer visibility to shorten process
            var visibilityDictionary = new Dictionary<string, bool>();
            try
            {
                // Records each source layer's visibility keyed by InternalName, then hides the
                // layer. Two elements with the same InternalName would make Add throw.
                foreach (var element in
                    from element in SourceStructure.Elements
                    where element.ESRIFeatureLayer != null
                    select element)
                {
                    visibilityDictionary.Add(element.InternalName, element.ESRIFeatureLayer.Visible);
                    element.ESRIFeatureLayer.Visible = false;
                }
            
                //Initialize progress bar for spatial index
                PrepareProgressDialogForSpatialIndex(TargetStructure.Elements, targetMapSpatialRef);

                foreach (var element in TargetStructure.Elements)
                {
                    try
                    {
                        // The message shows LayerName when it is present and falls back to DBName
                        // otherwise.
                        ProgressBar.Message = string.Format(
                            Resources.CREATING_SPATIAL_INDEX_TEMPLATE,
                            element != null && !string.IsNullOrEmpty(element.LayerName)
                                ? element.LayerName
                                : element.DBName);

                        // Elements without a feature class, or in another coordinate system, keep
                        // their index untouched and only advance the bar.
                        if ((element.ESRIFeatureClass == null)
                            || !GeometryUtils.AreCoordinateSystemsEqualNoPrecisionControl(
                                element.ESRISpatialReference, targetMapSpatialRef))
                        {
                            ProgressBar.Step();
                            continue;
                        }

                        //Get index grid size of source element
                        IFogElement sourceElement = SourceStructure[element.InternalName];
                        // The grid size is read before the index is dropped. If the source shape
                        // field is missing, the exception is swallowed below and the target index
                        // stays as it was.
                        double indexGridSize = GetSpatialIndexGridSize(sourceElement);

                        // Every matching class loses its index, but only classes that are not
                        // tabular data get a new one built with the source grid size.
                        spatialIndexOptimizer.DropSpatialIndex(element.ESRIFeatureClass);
                        if (!FogTabularDataDestinctor.Default.IsTabularDataClass(element.ESRIFeatureClass))
                        {
                            spatialIndexOptimizer.ChangeSpatialIndex(element.ESRIFeatureClass, indexGridSize);
                        }

                        ProgressBar.Step();
                    }
                    catch (OperationAbortedException)
                    {
                        // A user abort stops the whole cut. Any other failure on one element is
                        // ignored and the loop moves on to the next element.
                        throw;
                    }
                    catch (Exception)
                    {
                        //ignore
                    }
                }
            }
            finally
            {
                //Reset visibility of layers
                foreach (var element in
                    from element in SourceStructure.Elements
                    where element.ESRIFeatureLayer != null
                    select element)
                {
                    // Restores visibility from the recorded values, then refreshes the active view
                    // and the table of contents so the map shows the restored layers.
                    element.ESRIFeatureLayer.Visible = visibilityDictionary[element.InternalName];
                }

                var appCtx = new ApplicationContext(SourceStructure.Project.ConfigurationManager.Application);
                appCtx.ActiveView.Refresh();
                ((IMxDocument)appCtx.Document).UpdateContents();
            }
        }

        private void PrepareProgressDialogForSpatialIndex(IEnumerable<IFogElement> elements,
            ESRI.ArcGIS.Geometry.ISpatialReference mainTargetSpatialReference)
        {
            // Counts the target elements that TryCopySpatialIndices will actually index, so the
            // bar total matches that filter.
            int cnt = 0;
            foreach (var targetElement in TargetStructure.Elements)
            {
                if ((targetElement.ESRIFeatureClass != null)
                    && GeometryUtils.AreCoordinateSystemsEqualNoPrecisionControl(
                        targetElement.ESRISpatialReference, mainTargetSpatialReference))
                {
                    cnt = cnt + 1;
                }
            }
            ProgressBar.Initialize(Resources.ADJUSTING_SPATIAL_INDEX, cnt);
        }

        private double GetSpatialIndexGridSize(IFogElement element)
        {
            // FindField returns -1 when the shape field name is not in the feature class, which is
            // reported as an error.
            int shapeFieldIdx = element.ESRIFeatureClass.Fields.FindField(element.Fields.ShapeFieldName);
            if (shapeFieldIdx < 0)
            {
                throw new InvalidOperationException("Shape field is not existing in feature class");
            }
            IField sourceShapeField = element.ESRIFeatureClass.Fields.get_Field(shapeFieldIdx);
            // Returns the grid size of index level 0 of the source shape field, the size that is
            // reapplied to the target.
            return sourceShapeField.GeometryDef.get_GridSize(0);
        }

        private void CopyContent(CutProjectOptions options)
        {
            // The edit session is started without undo/redo. StopEditing(true) in finally saves
            // the edits even after an exception, so a failed cut leaves the rows copied up to that
            // point.
            var targetWorkspaceEditor = (IWorkspaceEdit)TargetStructure.Workspace;
            targetWorkspaceEditor.StartEditing(false);
            try
            {
                CopyNetworkIndependentParameters();
                IFOGObjectNameSelection objectNameSelection = new FOGObjectNameSelection();
                // For each group, the selected objects are added first and then the objects they
                // depend on.
                foreach (IFogObjectGroup group in this.SourceStructure.ObjectGroupFactory.Groups)
                {
                    IFOGGroupObjectNamesList objectNames = AddAllSelectedItemsOfGroup(group, objectNameSelection);
                    AddAllDependetItems(options, objectNames, group, objectNameSelection);
                }
                // The total is the number of selected objects. CopyTable advances the bar once per
                // copied row.
                this.ProgressBar.Initialize(Resources.COPYING, objectNameSelection.Count);
                CopyNetworkData(objectNameSelection);
                // Catchments go to the subclass, together with the IncludeCatchments option.
                CopyCatchments(objectNameSelection, options.IncludeCatchments);
                CopyNetworkDependentParameters(objectNameSelection);
            }
            finally
            {
                targetWorkspaceEditor.StopEditing(true);
            }
        }

        /// <summary>
        /// Adds the parent objects, connection points and one-to-many associated objects
        /// of the given objects to the selection.
        /// </summary>
        private void AddAllDependetItems(CutProjectOptions options, IFOGGroupObjectNamesList objectNames,
            IFogObjectGroup group, IFOGObjectNameSelection objNameSelection)
        {
            // A group with no selected objects adds nothing.
            if (objectNames.Count <= 0)
            {
                return;
            }
            // Groups that have a parent group only pull in their parents (flag true) and skip the
            // rules below.
            if (!string.IsNullOrEmpty(group.ParentGroupName))
            {
                objNameSelection.Include(group.GetAllParentNames(objectNames, true));
                return;
            }
            // Pipes also pull in their parents, but with the flag false.
            if (group.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                objNameSelection.Include(group.GetAllParentNames(objectNames, false));
            }
            // Connection points are added only for the connection point parent group, and only
            // when the option asks for them.
            if (group.GroupName == SourceStructure.Catchment.ConnectionPointParent)
            {
                if (options.IncludeConnectionPoints)
                {
                    objNameSelection.Add(group.GetAssociatedNames(objectNames, StructureConstants.ConnectionPoints.ELEMENT_NAME));
                }
            }
            // Associated groups that have their own parent group and a one-to-many association add
            // every associated object name one by one.
            foreach (IAssociatedGroupDescription description in group.AssociatedGroupDescriptions.Values)
            {
                IFogObjectGroup associatedGroup = this.SourceStructure.ObjectGroupFactory.GetGroup(description.GroupName);
                if (!string.IsNullOrEmpty(associatedGroup.ParentGroupName)
                    && (description.AssociatedType == fogGroupAssociationType.OneToMany))
                {
                    IFOGGroupObjectNamesList associatedObjectNames = group.GetAssociatedNames(objectNames, description.GroupName);
                    foreach (IFOGObjectName associatedObjectName in associatedObjectNames)
                    {
                        objNameSelection.Add(associatedObjectName);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the selected features of the group's layer to the selection.
        /// </summary>
        /// <returns>The names of the selected objects of the group.</returns>
        private IFOGGroupObjectNamesList AddAllSelectedItemsOfGroup(IFogObjectGroup group,
                                                        IFOGObjectNameSelection objNameSelection)
        {
            // Returns an empty list when the group has no layer, nothing is selected, or reading
            // fails, because exceptions here are swallowed.
            IFOGGroupObjectNamesList objectNames = new FogGroupObjectNamesList();
            try
            {
                var groupNameElement = this.SourceStructure[group.GroupName];
                if (groupNameElement.ESRIFeatureLayer != null
                    && (CartoUtils.GetSelectedFeatureCount(groupNameElement.ESRIFeatureLayer) > 0))
                {
                    // The cursor walks only the selected features. Each object name is built from
                    // the feature's ID field value and its OID, and a null ID value gives a null
                    // id string.
                    using (var cursor = FOGCursor.MakeSearchCursor(groupNameElement.ESRIFeatureLayer, null, true, CursorOptions.SelectionOnly))
                    {
                        int idIndex = groupNameElement.Fields.IDField.ESRIIndex;
                        foreach (IFeature row in cursor.Features)
                        {
                            object value = GdbUtils.GetRowValue(row, idIndex);
                            string id = value == null ? null : value.ToString();
                            var name = group.CreateObjectName(id,row.OID);
                            objectNames.Add(name);
                        }
                    }

                    // Names reach the selection only after all selected features have been read.
                    objNameSelection.Add(objectNames);
                }
            }
            catch (Exception)
            {
                //ignore
            }

            return objectNames;
        }

        /// <summary>
        /// Lets the cutter copy the parameters, which do not depend on the project type
        /// like simulation enviroment, model conditions and properties.
        /// </summary>
        private void CopyNetworkIndependentParameters()
        {
            // These classes are copied in full, whatever is selected.
            CopyTablesIntoStructure(
                SourceStructure.GetElementNamesByClassType(ObjectClassType.Model), TargetStructure);
            CopyTablesIntoStructure(
                SourceStructure.Simulation.BaseSimulationTableNames, TargetStructure);
            CopyTablesIntoStructure(
                SourceStructure.GetElementNamesByClassType(ObjectClassType.Catchments), TargetStructure);
            CopyTablesIntoStructure(
                SourceStructure.GetElementNamesByClassType(ObjectClassType.Misc), TargetStructure);
            CopyTablesIntoStructure(
                SourceStructure.GetElementNamesByClassType(ObjectClassType.Mo), TargetStructure);
        }

        /// <summary>
        /// Copies the given tables from source structure to target structure.
        /// No connectivity check is executed.
        /// The target tables are truncated before copying.
        /// </summary>
        /// <param name="tableNames">The source table names to copy.</param>
        /// <param name="targetStructure">The target structure.</param>
        protected void CopyTablesIntoStructure(IList<string> tableNames, IFogStructure targetStructure)
        {
            try
            {
                foreach (string tableName in tableNames)
                {
                    // The same table name is looked up in both structures.
                    IFogElement sourceTableDescriptor = SourceStructure[tableName];
                    using (var sourceSearchCursor =
                        FOGCursor.MakeSearchCursor(sourceTableDescriptor.ESRITable, null, true))
                    {
                        IFogElement targetTableDescriptor = targetStructure[tableName];

                        //Delete existing rows
                        GdbUtils.ClearTable(targetTableDescriptor.ESRITable);

                        //Insert all rows
                        using (var targetInsertCursor =
                            FOGCursor.MakeInsertCursor(targetTableDescriptor.ESRITable, true))
                        {
                            // The field mapping is built once per table by field name and reused
                            // for every row.
                            var rowCopier = new FOG.Common.Utilities.RowValueCopier();
                            rowCopier.InitializeMappingByName(sourceTableDescriptor.ESRITable, targetTableDescriptor.ESRITable);

                            // A single buffer is refilled and inserted for every source row.
                            IRowBuffer targetRowBuffer = GdbUtils.CreateRowBuffer(targetTableDescriptor.ESRITable);
                            foreach (IRow sourceRow in sourceSearchCursor.Rows)
                            {
                                rowCopier.CopyValues(sourceRow, targetRowBuffer);
                                targetInsertCursor.InsertRow(targetRowBuffer);
                            }
                            CommonUtils.ReleaseComObjects(targetRowBuffer, targetRowBuffer);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including an abort, is wrapped in a generic exception with the
                // table copy error message.
                throw new Exception(Resources.CUT_PROJECT_TABLE_COPYING_ERROR, e);
            }
        }

        /// <summary>
        /// Copy the external parameters, like elements and connections.
        /// </summary>
        /// <param name="objNameSelection">The selection for cutting.</param>
        protected virtual void CopyNetworkData(IFOGObjectNameSelection objNameSelection)
        {
            try
            {
                // Catchment element groups are left out here because CopyCatchments handles them.
                IEnumerable<string> groupNamesToCopy =
                    objNameSelection.GroupNames.Except(
                        SourceStructure.Catchment.FOGCatchmentElementNames);

                //Net element structure
                foreach (var groupName in groupNamesToCopy)
                {
                    CopyTable(TargetStructure, objNameSelection.GetAllFromGroup(groupName));
                }
            }
            catch (OperationAbortedException)
            {
                // An abort passes through unchanged. Other errors are wrapped with the network
                // copy error message.
                throw;
            }
            catch (Exception e)
            {
                throw new Exception(Resources.CUT_PROJECT_NETWORK_COPYING_ERROR, e);
            }
        }

        protected void CopyTable(IFogStructure targetStructure, IFOGGroupObjectNamesList objectNames)
        {
            // A null list means the group has nothing to copy.
            if (objectNames == null)
            {
                return;
            }

            //Get source and target tables
            string groupName = objectNames.ListGroup.GroupName;
            var sourceElement = SourceStructure[groupName];
            ITable sourceTable = sourceElement.ESRITable;
            var targetStructureElement = targetStructure[groupName];
            ITable targetTable = targetStructureElement.ESRITable;

            // The whole source table is scanned, and rows are filtered by looking each one up by
            // OID in objectNames.
            using (FOGCursor sourceCursor = FOGCursor.MakeSearchCursor(sourceTable, null, true))
            using (FOGCursor targetInsertCursor = FOGCursor.MakeInsertCursor(targetTable, true))
            {
                // Both cursors must be available before copying starts.
                if (sourceCursor == null || targetInsertCursor == null)
                {
                    throw new Exception("One of copy cursors in null");
                }

                var rowCopier = new FOG.Common.Utilities.RowValueCopier();
                rowCopier.InitializeMappingByName(sourceTable, targetTable);
                IRowBuffer targetRowBuffer = GdbUtils.CreateRowBuffer(targetTable);

                foreach (IRow sourceRow in sourceCursor.Rows)
                {
                    // The row's ID value is passed to IsMemberOfSelection along with the object
                    // name found by OID. The base rule ignores the ID.
                    var id = GdbUtils.GetRowValue(sourceRow, sourceElement.Fields.IDField.ESRIIndex);
                    var name = id==null?null:id.ToString();
                    if (IsMemberOfSelection(groupName, name, objectNames.Get(sourceRow.OID)))
                    {
                        rowCopier.CopyValues(sourceRow, targetRowBuffer);
                        targetInsertCursor.InsertRow(targetRowBuffer);
                        // One step per copied row, which matches the total set in CopyContent.
                        this.ProgressBar.Step();
                    }
                }
                CommonUtils.ReleaseComObject(targetRowBuffer);
            }
        }

        /// <summary>
        /// Base rule: a row belongs to the cut when the OID lookup returned an object name.
        /// Subclasses may decide by group name or id instead.
        /// </summary>
        protected virtual bool IsMemberOfSelection(string groupName, string id, IFOGObjectName objectName)
        {
            return objectName != null;
        }

        /// <summary>
        /// Implementations copy the catchment groups that CopyNetworkData leaves out. includeAreas
        /// carries options.IncludeCatchments.
        /// </summary>
        protected abstract void CopyCatchments(IFOGObjectNameSelection objNameSelection,bool includeAreas);

        /// <summary>
        /// Copy the project type dependend parameters, like defect databases or simulation type dependend parameters.
        /// </summary>
        /// <param name="objNameSelection">The selection for cutting.</param>
        protected virtual void CopyNetworkDependentParameters(IFOGObjectNameSelection objNameSelection)
        {
        }
        #endregion
    }
}
