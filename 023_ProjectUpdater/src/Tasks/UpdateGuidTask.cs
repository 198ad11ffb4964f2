/*
 * Replaces GUID values in one column of a target table with the ids that a dictionary table pairs
 * with those GUIDs. The dataset and field names come from the public properties, which must be set
 * before the task runs. DoPerform opens both tables once into a TaskExecutingContext, builds a
 * GUID-to-id map from the dictionary, then rewrites each matching target row. Any failure is
 * rethrown wrapped with the target dataset and field names and the inner message.
 */
using System.Collections.Generic;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using Common = FOG.Common;

namespace ProjectUpdater.Tasks
{
    public class UpdateGuidTask : ProjectUpdateSubTask
    {
        public DatasetConnection DictionaryTable { get; set; }

        public string DictionaryIdField { get; set; }
        public string DictionaryGuidField { get; set; }
        public DatasetConnection TargetDataset { get; set; }
        public string TargetFieldName { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            InitializeLogByDefaultIfNull();

            try
            {
                var context = ConstructContext(workspaceName.Workspace);
                // If the dictionary's GUID column is missing, the task only logs a warning and
                // returns, so the update continues with nothing replaced.
                if (context.DictionaryGuidFieldIndex < 0)
                {
                    Log.AddEntry(TaskName,
                        string.Format(Properties.Resources.GUID_FIELD_DOESNT_EXIST_TEMPLATE, DictionaryGuidField, DictionaryTable.DatasetName),
                        EventType.Warning);
                    return;
                }
                var idByGuidFromDictionaryTable = CollectIdsByGuidsFromDictionaryDataset(context);
                ReplaceGuidsWithIdsInTargetField(context, idByGuidFromDictionaryTable);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(Properties.Resources.ERROR_UPDATING_GUID_TEMPLATE, TargetDataset.DatasetName, TargetFieldName, ex.Message), ex);
            }
        }

        /// <summary>
        /// Only rows with both id and GUID set are read. The map is keyed by GUID; if two rows
        /// share a GUID, the row read later overwrites the earlier id. Key lookups are
        /// case-sensitive.
        /// </summary>
        private IDictionary<string, string> CollectIdsByGuidsFromDictionaryDataset(TaskExecutingContext context)
        {
            IDictionary<string, string> result = new Dictionary<string, string>();

            var dictionaryQueryFilter = Common.GdbUtils.CreateQueryFilter(
                Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(
                    context.DictionaryDataset.OIDFieldName,
                    DictionaryIdField,
                    DictionaryGuidField),
                string.Format("{0} IS NOT NULL AND {1} IS NOT NULL", DictionaryIdField, DictionaryGuidField)
                );

            using (var cursor = Common.FOGCursor.MakeSearchCursor(context.DictionaryDataset, dictionaryQueryFilter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    var id = (string)Common.GdbUtils.GetRowValue(row, context.DictionaryIdFieldIndex);
                    var guid = (string)Common.GdbUtils.GetRowValue(row, context.DictionaryGuidFieldIndex);
                    result[guid] = id;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks every target row. A matched GUID is overwritten with its id and saved. An
        /// unmatched value is left as it is and logged as a warning.
        /// </summary>
        private void ReplaceGuidsWithIdsInTargetField(TaskExecutingContext context,
            IDictionary<string, string> idsByGuidsInDictionary)
        {
            using (var cursor = Common.FOGCursor.MakeUpdateCursor(context.TargetDataset, null))
            {
                foreach (var row in cursor.Rows)
                {
                    var guidObj = Common.GdbUtils.GetRowValue(row, context.TargetFieldIndex);
                    // A null value is looked up and reported as the text <db null>. Unless the
                    // dictionary holds that exact text, it gets no id and is logged.
                    var guidInTarget = (guidObj != null) ? (string)guidObj : "<db null>";
                    string id;
                    if (idsByGuidsInDictionary.TryGetValue(guidInTarget, out id))
                    {
                        row.Value[context.TargetFieldIndex] = id;
                        cursor.UpdateCurrent();
                    }
                    else
                    {
                        Log.AddEntry(TaskName, string.Format(Properties.Resources.NO_REPLACEMENT_FOR_GUID_TEMPLATE, guidInTarget, TargetDataset, TargetFieldName), EventType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Opens both tables through the feature workspace and resolves the three field indexes
        /// once. FindField gives -1 for a missing field, which DoPerform tests for the GUID field.
        /// </summary>
        private TaskExecutingContext ConstructContext(ESRI.ArcGIS.Geodatabase.IWorkspace workspace)
        {
            var workspace2 = (ESRI.ArcGIS.Geodatabase.IFeatureWorkspace) workspace;
            var dictionaryTable = DictionaryTable.OpenAsTable(workspace2);
            var targetTable = TargetDataset.OpenAsTable(workspace2);

            var context = new TaskExecutingContext
            {
                DictionaryDataset = dictionaryTable,
                TargetDataset = targetTable,
                DictionaryIdFieldIndex = dictionaryTable.FindField(DictionaryIdField),
                DictionaryGuidFieldIndex = dictionaryTable.FindField(DictionaryGuidField),
                TargetFieldIndex = targetTable.FindField(TargetFieldName)
            };
            return context;
        }

        public override string TaskName
        {
            get { return Properties.Resources.REMOVE_GUIDS_TASK_NAME; }
        }

        /// <summary>
        /// Tables and field indexes shared by the collect and replace passes, so they are opened
        /// and looked up once per run.
        /// </summary>
        private class TaskExecutingContext
        {
            public ESRI.ArcGIS.Geodatabase.ITable DictionaryDataset { get; set; }
            public ESRI.ArcGIS.Geodatabase.ITable TargetDataset { get; set; }

            public int DictionaryIdFieldIndex { get; set; }
            public int DictionaryGuidFieldIndex { get; set; }
            public int TargetFieldIndex { get; set; }
        }
    }
}
