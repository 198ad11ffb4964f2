/*
 * Replaces GUID values in one field of a target dataset with IDs looked up in a dictionary table.
 * Both tables are opened by name and their field positions are resolved into a private context. If
 * the dictionary's GUID field is missing, the task logs this and returns. Otherwise a GUID-to-ID
 * map is read from the dictionary, then an update cursor walks every target row, writing the
 * matching ID and logging each value that has no match. Any failure is rethrown, wrapped with the
 * target dataset and field names.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;


namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class UpdateGuidTask : ProjectUpdateSubTask
    {
        /// <summary>
        /// Holds the opened tables and the field positions resolved once per run, so both passes
        /// reuse them.
        /// </summary>
        private class TaskExecutingContext
        {
            public ITable DictionaryDataset { get; set; }
            public ITable TargetDataset { get; set; }
            public int DictionaryIdFieldIndex { get; set; }
            public int DictionaryGuidFieldIndex { get; set; }
            public int TargetFieldIndex { get; set; }
        }

        public DatasetConnection DictionaryTable { get; set; }
        public string DictionaryIdField { get; set; }
        public string DictionaryGuidField { get; set; }
        public DatasetConnection TargetDataset { get; set; }
        public string TargetFieldName { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            InitializeLogByDefaultIfNull();
            try {
                var context = ConstructContext(workspaceName.Workspace);
                if (context.DictionaryGuidFieldIndex < 0) {
                    // no GUID field, so we don't have anything to do
                    Log.AddEntry(TaskName, string.Format(Resources.GUID_FIELD_DOESNT_EXIST_TEMPLATE, DictionaryGuidField, DictionaryTable.DatasetName), EventType.Info);
                    return;
                }
                IDictionary<string,string> idsByGuids = CollectIdsByGuidsFromDictionaryDataset(context);
                ReplaceGuidsWithIdsInTargetField(context, idsByGuids);
            } catch (Exception ex) {
                throw new Exception(string.Format(Resources.ERROR_UPDATING_GUID_TEMPLATE, TargetDataset.DatasetName, TargetFieldName, ex.Message),ex);
            }
        }

        /// <summary>
        /// Reads only rows where both the ID and the GUID are non-null, and keys the map by GUID.
        /// Both values are cast to string. When two rows share a GUID, the row read last wins
        /// because the indexer overwrites: rows with ID 7 and ID 9 for the same GUID leave
        /// whichever came later.
        /// </summary>
        private IDictionary<string, string> CollectIdsByGuidsFromDictionaryDataset(TaskExecutingContext context) {
            IDictionary<string,string> idsByGuidsInDictionary = new Dictionary<string,string>();
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList(context.DictionaryDataset.OIDFieldName, DictionaryIdField, DictionaryGuidField),
                string.Format("{0} IS NOT NULL AND {1} IS NOT NULL", DictionaryIdField, DictionaryGuidField));
            // all necessary dataset locking happens when the initial workspace opens...

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(context.DictionaryDataset, queryFilter, true)) {
                foreach (IRow row in cursor.Rows) {
                    string key = (string) GdbUtils.GetRowValue(row, context.DictionaryIdFieldIndex);
                    string val = (string) GdbUtils.GetRowValue(row, context.DictionaryGuidFieldIndex);
                    idsByGuidsInDictionary[val] = key;
                }
            }
            return idsByGuidsInDictionary;
        }

        private void ReplaceGuidsWithIdsInTargetField(TaskExecutingContext context, IDictionary<string, string> idsByGuidsInDictionary) {
            // update the target dataset
            // all locking happens when the workspace is first opened.
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(context.TargetDataset, null)) {
                foreach (IRow row in cursor.Rows) {
                    object guidObj = GdbUtils.GetRowValue(row, context.TargetFieldIndex);
                    // A null field value becomes a placeholder text, which is used both for the
                    // lookup and in the log message.
                    string guidKey = guidObj != null ? (string) guidObj : "<db null>";
                    string idValReplacement;
                    if (idsByGuidsInDictionary.TryGetValue(guidKey, out idValReplacement)) {
                        row.set_Value(context.TargetFieldIndex, idValReplacement);
                        // Only matched rows are written back; unmatched rows keep their value and
                        // only produce a log entry.
                        cursor.UpdateCurrent();
                    } else {
                        Log.AddEntry(TaskName, string.Format(Resources.NO_REPLACEMENT_FOR_GUID_TEMPLATE,guidKey, TargetDataset, TargetFieldName), EventType.Info);
                    }
                }
            }
        }

        /// <summary>
        /// The workspace must support IFeatureWorkspace. Field positions are resolved by name, and
        /// a missing field gives a negative position.
        /// </summary>
        private TaskExecutingContext ConstructContext(IWorkspace workspace) {
            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace) workspace;
            ITable dictionanryTable = DictionaryTable.OpenAsTable(featureWorkspace);
            ITable targetDataset = TargetDataset.OpenAsTable(featureWorkspace);

            var retVal = new TaskExecutingContext {
                DictionaryDataset = dictionanryTable,
                TargetDataset = targetDataset,
                DictionaryIdFieldIndex = dictionanryTable.FindField(DictionaryIdField),
                DictionaryGuidFieldIndex = dictionanryTable.FindField(DictionaryGuidField),
                TargetFieldIndex = targetDataset.FindField(TargetFieldName)
            };
            return retVal;
        }

        public override string TaskName {
            get
            {
                return FOG.Common.Properties.Resources.REMOVE_GUIDS_TASK_NAME;
            }
        }
    }
}
