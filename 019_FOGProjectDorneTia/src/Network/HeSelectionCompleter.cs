/*
 * Builds the list of tasks that extend a map selection. Each task is added only when its flag is
 * set, in this order: manholes of selected pipes, pipes between manholes, related connection
 * points, structured elements on pipes, then structured elements on manholes. The pipe-structure
 * step uses a nested subclass. That subclass reads the face ids of pipes whose STRUCTURE_TYPE
 * differs from Pipe through a search cursor over the pipe layer.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network.Selection;

namespace FOG.Project.DorneTia.Network
{
    public abstract class HeSelectionCompleter : FogSelectionCompleter
    {
        public bool AddAreasAssignedToPipes { get; set; }

        protected override IList<FogSelectionCompleterTask> CreateTaskList()
        {
            var taskList = new List<FogSelectionCompleterTask>();
            if (AddManholesConnectedToSelectedPipes)
            {
                taskList.Add(new SelectManholesConnectedToSelectedPipesTask());
            }

            if (AddPipesBetweenManholes)
            {
                taskList.Add(new SelectPipesBetweenManholesTask());
            }

            if (AddConnectionPointsRelatedToSelection)
            {
                taskList.Add(new SelectConnectionPointsRelatedToPipesTask());
            }

            if (AddPipeStructures)
            {
                taskList.Add(new HeSelectStructuredElementsConnectedToPipesTask());
            }

            if (AddManholesStructures)
            {
                taskList.Add(new SelectStructuredElementsConnectedToManholesTask());
            }

            return taskList;
        }

        protected class HeSelectStructuredElementsConnectedToPipesTask : SelectStructuredElementsConnectedToPipesTask
        {
            /// <summary>
            /// Collects face ids of pipes that have a non-empty face id and a STRUCTURE_TYPE other
            /// than Pipe.
            /// </summary>
            protected override HashSet<string> GetSelectedPipesWithStructures()
            {
                IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Asks the workspace's SQL syntax for its char-length function name, so the where
                // clause uses the function that workspace understands.
                string sqlCharLengthFunctionName = ((ISQLSyntax)pipeElement.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
                IFogField faceIdField = pipeElement.Fields.FaceIDField;
                var result = new HashSet<string>();

                // Only the OID and face id fields are fetched.
                string fieldsList = FOGCursor.MakeFieldsList(new []
                    {pipeElement.Fields.OIDFieldName, faceIdField.ESRIName});

                // The clause has the shape face IS NOT NULL AND (charlen(face)>0) AND type<>Pipe,
                // with Pipe written as its short value. It excludes null, empty and plain-pipe
                // rows.
                IQueryFilter filter =
                    GdbUtils.CreateQueryFilter(fieldsList,
                                               string.Format(
                                                   "{0} IS NOT NULL AND ({1}({0})>0) AND {2}<>{3}",
                                                   faceIdField.ESRIName, sqlCharLengthFunctionName,
                                                   pipeElement.Fields.FindESRIName(HeStructureConstants.Pipes.STRUCTURE_TYPE),
                                                   (short)HePipeStructureType.Pipe));

                using (var cursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureLayer, filter, true, CursorOptions.Default))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        // The HashSet collapses a face id shared by several pipes into one entry.
                        result.Add((string) GdbUtils.GetRowValue(feature, faceIdField.ESRIIndex));
                    }
                }

                // The filter is a COM object and is released after the cursor has been disposed.
                CommonUtils.ReleaseComObject(filter);
                return result;
            }
        }

    }

}
