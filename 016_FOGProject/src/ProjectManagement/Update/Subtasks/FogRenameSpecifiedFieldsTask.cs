/*
 * Renames fields in named datasets according to rules that subclasses register through AddRules.
 * For each rule, it adds a clone of the old field under the new name, copies every row's value
 * across with an update cursor, and then deletes the old field. A rule acts only when the old
 * field exists and the new one does not, so running the task again leaves already renamed tables
 * unchanged. A rule naming an absent dataset throws FogValidationException.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common.Controls;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    public abstract class FogRenameSpecifiedFieldsTask : ProjectUpdateSubTask
    {
        public override string TaskName { get { return Resources.RENAME_FIELDS_TASK_NAME;} }

        protected void AddRules(params RenameRule[] rules)
        {
            m_renameRules.AddRange(rules);
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            // The name-to-dataset map is built once per run and shared by all rules.
            IDictionary<string,IDataset> existingDatasets = CollectExistingDatasetNames(workspaceName.Workspace);
            foreach (RenameRule rule in m_renameRules)
            {
                IDataset dataset;
                // Throwing stops the remaining rules, while the renames made by earlier rules stay
                // in place.
                if (!existingDatasets.TryGetValue(rule.DatasetName, out dataset))
                    throw new FogValidationException(string.Format(Resources.CAN_T_FIND_DATASET_TEMPLATE, rule.DatasetName));

                var table = (ITable)dataset;
                int newFieldIndex = table.Fields.FindField(rule.NewFieldName);
                int oldFieldIndex = table.Fields.FindField(rule.OldFieldName);

                // If both fields exist, or neither does, the rule does nothing.
                if (newFieldIndex < 0 && oldFieldIndex >= 0)
                {
                    IField oldField = table.Fields.Field[oldFieldIndex];
                    var newField = (IField)((IClone)oldField).Clone();
                    ((IFieldEdit)newField).Name_2 = rule.NewFieldName;
                    table.AddField(newField);
                    // The index is looked up again because the field collection changed after
                    // AddField.
                    newFieldIndex = table.Fields.FindField(rule.NewFieldName);

                    CopyFieldForAllDatabaseRows(table, oldFieldIndex, newFieldIndex);
                    
                    // The old field is deleted only after every row's value has been copied, so no
                    // data is lost before the new field holds it.
                    table.DeleteField(oldField);
                }
            }
        }

        private static IDictionary<string, IDataset> CollectExistingDatasetNames(IWorkspace workspace)
        {
            IEnumDataset datasets =  workspace.Datasets[esriDatasetType.esriDTAny];
            IDictionary<string,IDataset> result = new Dictionary<string, IDataset>();
            // Dictionary.Add throws on a duplicate dataset name, so two datasets with the same
            // name abort the run.
            for (IDataset dataset; (dataset = datasets.Next()) != null; )
            {
                result.Add(dataset.Name,dataset);
            }
            return result;
        }

        private void CopyFieldForAllDatabaseRows(ITable table, int oldIndex, int newIndex)
        {
            // No filter is passed, so every row is visited.
            ICursor cursor = GdbUtils.GetUpdateCursor(table, null, false);
            try
            {
                IRow row = cursor.NextRow();

                while (row != null)
                {
                    row.Value[newIndex] = row.Value[oldIndex];
                    cursor.UpdateRow(row);

                    row = cursor.NextRow();
                }

                // Flush writes any buffered row updates, and the finally block releases the COM
                // cursor even if copying fails.
                cursor.Flush();
            }
            finally
            {
                CommonUtils.ReleaseComObject(cursor);
            }
        }

        private List<RenameRule> m_renameRules = new List<RenameRule>();

        /// <summary>
        /// Holds one rename instruction; all three names are used as given, with no validation.
        /// </summary>
        protected class RenameRule
        {
            public string DatasetName { get; set; }
            public string OldFieldName { get; set; }
            public string NewFieldName { get; set; }
        }
    }
}
