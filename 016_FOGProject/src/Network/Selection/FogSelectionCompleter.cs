/*
 * Extends the map selection across a network of pipes, manholes, connection points, catchments and
 * their dependent element groups, driven by a set of on/off flags. CompleteSelection turns the
 * enabled flags into a list of nested task objects. It hands each task the shared Structure,
 * MapContext and a slice of the progress bar, then runs the tasks one after another. Each task
 * reads ID values through search cursors, matches them in in-memory hash sets, adds the matches to
 * a layer's selection and asks the element to redraw its selection. Because the tasks run in the
 * order CreateTaskList builds them, a later task runs its queries after the selection changes of
 * earlier tasks have been applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;

namespace FOG.Project.Network.Selection
{
    /// <summary>
    /// Callers set the flags, Structure and MapContext before calling CompleteSelection;
    /// ProgressBar may be left unset.
    /// </summary>
    public class FogSelectionCompleter
    {
        /// <summary>
        /// Each Add… flag enables one task in CreateTaskList. The flags default to false, so with
        /// none set CompleteSelection runs no task.
        /// </summary>
        public bool AddManholesConnectedToSelectedPipes { get; set; }

        public bool AddPipesBetweenManholes { get; set; }

        public bool AddConnectionPointsRelatedToSelection { get; set; }

        public bool AddPipeStructures { get; set; }

        public bool AddManholesStructures { get; set; }

        /// <summary>
        /// Structure and MapContext are copied onto every task before it runs; the tasks look up
        /// elements in Structure by their element-name constants.
        /// </summary>
        public IFogStructure Structure { get; set; }

        public MapContext MapContext { get; set; }

        /// <summary>
        /// If this is null when CompleteSelection starts, a DummyProgressBar is stored here and
        /// stays after the call returns.
        /// </summary>
        public IFogProgressBar ProgressBar { get; set; }



        public void CompleteSelection()
        {
            // The loop below calls methods on ProgressBar unconditionally, so a no-op bar stands
            // in when none was supplied.
            if (ProgressBar == null)
                ProgressBar = new DummyProgressBar();

            IList<FogSelectionCompleterTask> tasks = CreateTaskList();
            // One share is reserved per task. With an empty task list the count is zero and the
            // loop body never runs.
            ProgressBar.PrepareSimpleTaskSharing(tasks.Count);
            foreach (FogSelectionCompleterTask task in tasks)
            {
                // The share is disposed after its task finishes, even when the task throws,
                // because it sits in a using block.
                using (var share = ProgressBar.CreateShareCoverer())
                {
                    // Tasks are freshly created by CreateTaskList and hold no context of their
                    // own, so every run needs these three assignments first.
                    task.MapContext = MapContext;
                    task.Structure = Structure;
                    task.ProgressBar = share;

                    task.CompleteSelection();
                }
            }
        }



        /// <summary>
        /// Builds the tasks in a fixed order: manholes at pipe ends, pipes between manholes,
        /// connection points, pipe structures, manhole structures. For example, with the first two
        /// flags set, the manhole selection is changed before the pipe task reads the manholes.
        /// Subclasses may override this to change the list.
        /// </summary>
        protected virtual IList<FogSelectionCompleterTask> CreateTaskList()
        {
            var tasks = new List<FogSelectionCompleterTask>();
            if (AddManholesConnectedToSelectedPipes)
                tasks.Add(new SelectManholesConnectedToSelectedPipesTask());
            if (AddPipesBetweenManholes)
                tasks.Add(new SelectPipesBetweenManholesTask());
            if (AddConnectionPointsRelatedToSelection)
                tasks.Add(new SelectConnectionPointsRelatedToPipesTask());
            if (AddPipeStructures)
                tasks.Add(new SelectStructuredElementsConnectedToPipesTask());
            if (AddManholesStructures)
                tasks.Add(new SelectStructuredElementsConnectedToManholesTask());
            return tasks;
        }



        /// <summary>
        /// Base for one selection step; the owner sets the three properties, then calls
        /// CompleteSelection. The helpers pair each selection call with a redraw of the selection
        /// phase only.
        /// </summary>
        protected abstract class FogSelectionCompleterTask
        {
            public IFogStructure Structure { get; set; }

            public MapContext MapContext { get; set; }

            public IFogProgressBar ProgressBar { get; set; }



            public abstract void CompleteSelection();



            /// <summary>
            /// Translates the element's ID field name into the layer field name, then selects
            /// features whose ID matches one of ids.
            /// </summary>
            protected void SelectIdsAndRefresh(IFogElement element, IEnumerable<string> ids)
            {
                MapContext.SelectFeatures(element.ESRIFeatureLayer, element.Fields.FindESRILayerFieldName(element.Fields.IDFieldName), ids, true);
                element.Refresh(esriViewDrawPhase.esriViewGeoSelection);
            }



            /// <summary>
            /// Selects by object ID instead of by the ID field value; callers pass OIDs gathered
            /// from the element's feature class.
            /// </summary>
            protected void SelectOidsAndRefresh(IFogElement element, IEnumerable<int> oids)
            {
                MapContext.SelectFeatures(element.ESRIFeatureLayer, oids, true);
                element.Refresh(esriViewDrawPhase.esriViewGeoSelection);
            }



            /// <summary>
            /// Uses esriSelectionResultAdd, so features already selected stay selected. The filter
            /// belongs to the caller and is not released here.
            /// </summary>
            protected void SelectByQueryAndRefresh(IFogElement element, IQueryFilter filter)
            {
                MapContext.SelectFeatures(element.ESRIFeatureLayer, filter, esriSelectionResultEnum.esriSelectionResultAdd, false);
                element.Refresh(esriViewDrawPhase.esriViewGeoSelection);
            }



            /// <summary>
            /// Returns the distinct non-empty ID values read through the element's layer. NULLs are
            /// dropped by the where clause and empty strings by the IsNullOrEmpty check. No rows
            /// give an empty set.
            /// </summary>
            protected HashSet<string> GetAllSelectedIds(IFogElement element)
            {
                var ids = new HashSet<string>();
                string fieldName = element.Fields.IDField.InternalName;
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(element, true, false, fieldName), FogQueryConstructor.FieldIsNotNull(element, fieldName));
                using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        string id = element.GetRowValue<string>(feature, fieldName);
                        if (!string.IsNullOrEmpty(id))
                            ids.Add(id);
                    }
                }
                // The filter is released only after the cursor using it has been disposed.
                CommonUtils.ReleaseComObject(filter);
                return ids;
            }
        }



        /// <summary>
        /// Selects manholes whose IDs appear as a pipe's from or to manhole ID but are missing from
        /// the IDs read through the manholes layer.
        /// </summary>
        protected class SelectManholesConnectedToSelectedPipesTask : FogSelectionCompleterTask
        {
            public override void CompleteSelection()
            {
                IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFeatureLayer manholesLayer = manholes.ESRIFeatureLayer;
                // A manhole layer that cannot be selected leaves nothing to do, so the method
                // returns before running any query.
                if (!manholesLayer.Selectable)
                    return;

                // Holds the workspace's SQL name for its character-length function. The where
                // clauses use it to exclude empty strings as well as NULL, in that workspace's
                // dialect.
                string subtype = ((ISQLSyntax)pipes.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);

                IFogField fromIdField = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                IFogField toIdField = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                IFogField distIdField = manholes.Fields.IDField;

                HashSet<string> selectIds = new HashSet<string>();
                // The first query reads only the OID and ID columns of manholes with a non-empty
                // ID.
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholes.Fields.OIDFieldName, distIdField.ESRIName),
                    string.Format("{0} IS NOT NULL AND ({1}({0})>0)",
                                  distIdField.ESRIName,
                                  subtype));
                try
                {
                    HashSet<string> existManholesIds = new HashSet<string>();
                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholesLayer, filter, true, CursorOptions.Recycling))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            string id = (string)GdbUtils.GetRowValue(feature, distIdField.ESRIIndex);
                            existManholesIds.Add(id);
                        }
                    }

                    // The same filter object is reused for pipes; both end IDs must be non-NULL
                    // and non-empty.
                    filter.SubFields = FOGCursor.MakeFieldsList(pipes.Fields.OIDFieldName, fromIdField.ESRIName, toIdField.ESRIName);
                    filter.WhereClause = string.Format("{0} IS NOT NULL AND ({1}({0})>0) AND {2} IS NOT NULL AND ({1}({2})>0)",
                                                       fromIdField.ESRIName,
                                                       subtype,
                                                       toIdField.ESRIName);
                    using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            string id = (string)GdbUtils.GetRowValue(feature, fromIdField.ESRIIndex);
                            // For example, if the known manhole IDs are {M1} and a pipe runs
                            // M1→M2, only M2 is added. Repeats across several pipes collapse in
                            // the HashSet.
                            if (!existManholesIds.Contains(id))
                                selectIds.Add(id);
                            id = (string)GdbUtils.GetRowValue(feature, toIdField.ESRIIndex);
                            if (!existManholesIds.Contains(id))
                                selectIds.Add(id);
                        }
                    }
                }
                finally
                {
                    // Runs even when a cursor throws, so the filter is released on every path.
                    CommonUtils.ReleaseComObject(filter);
                }
                // Called even when selectIds is empty; the manhole layer is still refreshed.
                SelectIdsAndRefresh(manholes, selectIds);
            }
        }



        /// <summary>
        /// Selects pipes whose from and to manhole IDs both match IDs read through the manholes
        /// layer.
        /// </summary>
        protected class SelectPipesBetweenManholesTask : FogSelectionCompleterTask
        {
            public override void CompleteSelection()
            {
                IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFeatureLayer pipesLayer = pipes.ESRIFeatureLayer;
                // Returns early when the pipes layer cannot be selected, before any query runs.
                if (!pipesLayer.Selectable)
                    return;
                IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];

                string subtype = ((ISQLSyntax)pipes.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);

                IFogField pipeIdField = pipes.Fields.IDField;
                IFogField fromIdField = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                IFogField toIdField = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                
                IFogField distIdField = manholes.Fields.IDField;

                List<int> selectIds = new List<int>();
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholes.Fields.OIDFieldName, distIdField.ESRIName),
                    string.Format("{0} IS NOT NULL AND ({1}({0})>0)",
                        distIdField.ESRIName, subtype));
                try
                {
                    HashSet<string> existManholesIds = new HashSet<string>();
                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            string id = (string)GdbUtils.GetRowValue(feature, distIdField.ESRIIndex);
                            existManholesIds.Add(id);
                        }
                    }

                    // The reused filter now asks for pipes whose own ID and both end IDs are all
                    // non-empty.
                    filter.SubFields = FOGCursor.MakeFieldsList(pipes.Fields.OIDFieldName, pipeIdField.ESRIName, fromIdField.ESRIName, toIdField.ESRIName);
                    filter.WhereClause = string.Format("{0} IS NOT NULL AND ({1}({0})>0) AND {2} IS NOT NULL AND ({1}({2})>0) AND {3} IS NOT NULL AND ({1}({3})>0)",
                                                       pipeIdField.ESRIName,
                                                       subtype,
                                                       fromIdField.ESRIName,
                                                       toIdField.ESRIName);
                    // OIDs already in the pipe layer's selection are gathered first so those pipes
                    // are skipped in the loop below.
                    HashSet<int> alreadySelectedPipesOids = new HashSet<int>(pipesLayer.GetSelectedOids());
                    // Reads the pipes feature class rather than the layer.
                    using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, filter, true))
                    {
                        foreach (IFeature feature in cursor.Features.Where(feature => !alreadySelectedPipesOids.Contains(feature.OID)))
                        {
                            // End IDs are read by field name through the element, not by field
                            // index as in the manhole loop.
                            string from = pipes.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
                            string to = pipes.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);
                            // For example, with manhole IDs {M1, M2}, a pipe M1→M2 is added, while
                            // a pipe M1→M9 is not.
                            if (existManholesIds.Contains(from) && existManholesIds.Contains(to))
                                selectIds.Add(feature.OID);
                        }
                    }
                }
                finally
                {
                    CommonUtils.ReleaseComObject(filter);
                }

                SelectOidsAndRefresh(pipes, selectIds);
            }
        }


        /// <summary>
        /// Selects connection points whose own ID equals an ID read through the catchment layer.
        /// </summary>
        protected class SelectConnectionPointsRelatedToPipesTask : FogSelectionCompleterTask
        {
            public override void CompleteSelection()
            {
                // The catchment element's name comes from the structure's
                // Catchment.ConnectionPointParent setting, not from a constant.
                IFogElement catchments = Structure[Structure.Catchment.ConnectionPointParent];
                IFogElement connectionPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFeatureLayer connectionsLayer = connectionPoints.ESRIFeatureLayer;
                if (!connectionsLayer.Selectable)
                    return;

                // The function name is taken from the catchments' workspace and reused for the
                // connection point query as well.
                string subtype = ((ISQLSyntax)catchments.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);

                IFogField catchIdField = catchments.Fields.IDField;
                IFogField connIdField = connectionPoints.Fields.IDField;

                List<int> selectIds = new List<int>();
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(catchments.Fields.OIDFieldName, catchIdField.ESRIName),
                    string.Format("{0} IS NOT NULL AND ({1}({0})>0)",
                        catchIdField.ESRIName, subtype));
                try
                {
                    HashSet<string> existCatchmentsIds = new HashSet<string>();
                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            string id = (string)GdbUtils.GetRowValue(feature, catchIdField.ESRIIndex);
                            existCatchmentsIds.Add(id);
                        }
                    }

                    // Connection points already selected are excluded below so their OIDs are not
                    // selected again.
                    HashSet<int> alreadySelectedCOnnectionPointsOids = new HashSet<int>(connectionsLayer.GetSelectedOids());
                    filter.SubFields = FOGCursor.MakeFieldsList(connectionPoints.Fields.OIDFieldName, connIdField.ESRIName);
                    filter.WhereClause = string.Format("{0} IS NOT NULL AND ({1}({0})>0)",
                                                       connIdField.ESRIName,
                                                       subtype);
                    using (var cursor = FOGCursor.MakeSearchCursor(connectionPoints.ESRIFeatureClass, filter, true))
                    {
                        foreach (IFeature feature in cursor.Features.Where(feature => !alreadySelectedCOnnectionPointsOids.Contains(feature.OID)))
                        {
                            string id = (string)GdbUtils.GetRowValue(feature, connIdField.ESRIIndex);
                            // For example, a catchment with ID C7 causes the connection point
                            // whose ID is C7 to be selected; the comparison is case-sensitive
                            // string equality.
                            if (existCatchmentsIds.Contains(id))
                                selectIds.Add(feature.OID);
                        }
                    }
                }
                finally
                {
                    CommonUtils.ReleaseComObject(filter);
                }

                SelectOidsAndRefresh(connectionPoints, selectIds);
            }
        }



        /// <summary>
        /// Adds features of dependent groups whose associated field holds the ID of a pipe read
        /// through the pipes layer.
        /// </summary>
        protected class SelectStructuredElementsConnectedToPipesTask : FogSelectionCompleterTask
        {
            public override void CompleteSelection()
            {
                IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                HashSet<string> pipesIds = GetSelectedPipesWithStructures();
                // No pipe IDs means no where clause can be built, so the method stops here.
                if (pipesIds == null || pipesIds.Count == 0)
                    return;

                // Created with empty sub-fields and where clause; only the where clause is set for
                // each group.
                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
                try
                {
                    // Only Dependence associations count. Connection points are skipped because
                    // SelectConnectionPointsRelatedToPipesTask handles them.
                    foreach (IAssociatedGroupDescription description in pipes.FogObjectGroup.AssociatedGroupDescriptions.Values)
                    {
                        if (description.AssociatedType == fogGroupAssociationType.Dependence && description.GroupName != StructureConstants.ConnectionPoints.ELEMENT_NAME)
                        {
                            for (int count = 0; count < description.FieldAssociationsCount; count++)
                            {
                                // The first association mapped to the pipes' ID field decides the
                                // target field, and the loop breaks after it.
                                if (description.GetField(count) == pipes.Fields.IDFieldName)
                                {
                                    IFogElement element = Structure[description.GroupName];
                                    var featureLayer = element.ESRIFeatureLayer;
                                    // This break leaves only the inner loop, so groups without a
                                    // selectable layer are skipped and the remaining groups are
                                    // still processed.
                                    if (featureLayer == null || !featureLayer.Selectable)
                                        break;

                                    // For example, if a group's field links to the pipes' ID and
                                    // the pipe IDs are {P1, P2}, the clause restricts that field
                                    // to those two values.
                                    filter.WhereClause = FogQueryConstructor.IdFieldInList(element, description.GetAssociatedField(count), pipesIds);
                                    SelectByQueryAndRefresh(element, filter);
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    CommonUtils.ReleaseComObject(filter);
                }
            }

            /// <summary>
            /// Returns the distinct non-empty pipe IDs read through the pipes layer. It is virtual,
            /// so subclasses can supply a different ID set.
            /// </summary>
            protected virtual HashSet<string> GetSelectedPipesWithStructures()
            {
                IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                string subtype = ((ISQLSyntax)pipes.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
                IFogField pipeIdField = pipes.Fields.IDField;

                HashSet<string> pipesIds = new HashSet<string>();
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(pipes.Fields.OIDFieldName, pipeIdField.ESRIName),
                                                                 string.Format("{0} IS NOT NULL AND ({1}({0})>0)", 
                                                                               pipeIdField.ESRIName,
                                                                               subtype));
                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        string pipeId = (string)GdbUtils.GetRowValue(feature, pipeIdField.ESRIIndex);
                        pipesIds.Add(pipeId);
                    }
                }
                CommonUtils.ReleaseComObject(filter);
                
                return pipesIds;
            }
        }



        /// <summary>
        /// Same as the pipe version but keyed on manhole IDs, with the Pipes group excluded as well
        /// as connection points.
        /// </summary>
        protected class SelectStructuredElementsConnectedToManholesTask : FogSelectionCompleterTask
        {
            public override void CompleteSelection()
            {
                IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                var ids = GetSelectedManholesWithStructures();
                // An empty ID set ends the task before any filter is created.
                if (!ids.Any())
                    return;

                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
                try
                {
                    foreach (IAssociatedGroupDescription description in manholes.FogObjectGroup.AssociatedGroupDescriptions.Values)
                    {
                        // Pipes are excluded because other tasks select them from manhole IDs.
                        if (description.AssociatedType == fogGroupAssociationType.Dependence 
                            && description.GroupName != StructureConstants.ConnectionPoints.ELEMENT_NAME
                            && description.GroupName != StructureConstants.Pipes.ELEMENT_NAME)
                        {
                            for (int count = 0; count < description.FieldAssociationsCount; count++)
                            {
                                if (description.GetField(count) == manholes.Fields.IDFieldName)
                                {
                                    IFogElement element = Structure[description.GroupName];
                                    var featureLayer = element.ESRIFeatureLayer;
                                    if (featureLayer == null || !featureLayer.Selectable)
                                        break;

                                    filter.WhereClause = FogQueryConstructor.IdFieldInList(element, description.GetAssociatedField(count), ids);
                                    // A failed selection is rethrown wrapped with the element's
                                    // internal name and the full ID list. On success the break
                                    // moves on to the next group.
                                    try
                                    {
                                        SelectByQueryAndRefresh(element, filter);
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception(string.Format("Can' select features from {0} by ids {1}", element.InternalName, string.Join(", ", ids.ToArray())), ex);
                                    }
                                }
                            }                            
                        }
                    }
                }
                finally
                {
                    CommonUtils.ReleaseComObject(filter);
                }
            }

            /// <summary>
            /// Collects the distinct non-empty manhole IDs read through the manholes layer; the
            /// caller treats an empty set as nothing to do.
            /// </summary>
            private IEnumerable<string> GetSelectedManholesWithStructures()
            {
                IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                string subtype = ((ISQLSyntax)manholes.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
                IFogField manholeIdField = manholes.Fields.IDField;

                HashSet<string> manholeIds = new HashSet<string>();
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholes.Fields.OIDFieldName, manholeIdField.ESRIName),
                                                                 string.Format("{0} IS NOT NULL AND ({1}({0})>0)",
                                                                               manholeIdField.ESRIName,
                                                                               subtype));
                using (var cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureLayer, filter, true, CursorOptions.Recycling))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        string manholeId = (string)GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
                        manholeIds.Add(manholeId);
                    }
                }
                CommonUtils.ReleaseComObject(filter);

                return manholeIds;
            }
        }
    }
}
