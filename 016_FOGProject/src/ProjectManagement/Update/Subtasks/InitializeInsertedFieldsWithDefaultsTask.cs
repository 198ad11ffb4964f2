using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    /// <summary>
    /// Writes the template default of each newly added field into every existing row of its
    /// dataset, so rows that were there before the field came get the value a new row would.
    /// </summary>
    public class InitializeInsertedFieldsWithDefaultsTask : ProjectUpdateSubTask
    {
        public IList<InsertedFieldDefault> DefaultsToInsert { get; set; }

        protected override TaskExecutor CreateExecutor()
        {
            return new DatabaseEditingTaskExecutor();
        }

        /// <summary>
        /// Nothing to do when no list was given; a dataset or field that can't be reached is
        /// logged and the others are still filled.
        /// </summary>
        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            InitializeLogByDefaultIfNull();
            if (DefaultsToInsert == null)
            {
                return;
            }
            var workspace = (IFeatureWorkspace) workspaceName.Workspace;
            foreach (InsertedFieldDefault fieldDefault in DefaultsToInsert)
            {
                try
                {
                    ITable table = fieldDefault.Dataset.OpenAsTable(workspace);
                    int fieldIndex = table.FindField(fieldDefault.FieldName);
                    if (fieldIndex < 0)
                    {
                        throw new CantAccessFieldException { DatasetName = fieldDefault.Dataset.DatasetName, FieldName = fieldDefault.FieldName };
                    }
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            row.set_Value(fieldIndex, fieldDefault.DefaultValue);
                            cursor.UpdateCurrent();
                        }
                    }
                }
                catch (CantAccessFieldException ex)
                {
                    Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_FIELD_TEMPLATE, ex.DatasetName + "." + ex.FieldName), EventType.Warning);
                }
                catch (Exception ex)
                {
                    Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_DATASET_TEMPLATE, fieldDefault.Dataset.DatasetName) + Environment.NewLine + ex.Message, EventType.Critical);
                }
            }
        }

        public override string TaskName
        {
            get { return Resources.SYNCHRONIZE_FIELD_FORMAT_AND_DATA_TASK; }
        }
    }
}
