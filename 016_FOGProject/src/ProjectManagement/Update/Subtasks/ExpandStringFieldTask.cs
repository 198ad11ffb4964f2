/*
 * Goes through every table of the template workspace and, for each one that has a counterpart in
 * the project workspace, widens that counterpart's short text fields. DoPerform pairs the tables,
 * ExpandShortStringFields picks the fields, and ExpandField rebuilds one field. A dataset that
 * can't be accessed is logged as a warning and skipped. A field that fails is logged as critical,
 * and work goes on with the next field.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    /// <summary>
    /// Widens each text field of the project that is shorter than the same field in the template.
    /// A field's length can't be changed in place, so the values are moved to a temporary field,
    /// the field is added again in the template's format, and the values are moved back.
    /// </summary>
    public class ExpandStringFieldTask : ProjectUpdateSubTask
    {
        private const string TEMPORARY_FIELD_SUFFIX = "_tmp";

        public ICalveNiaTemplateDataset TemplateDataset { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            // Ensures Log exists before any entry is added.
            InitializeLogByDefaultIfNull();
            var templateWorkspace = TemplateDataset.OpenTemplateWorkspace(workspaceName.GetTemplateName());
            using (var templateDatasets = new SafeDatasetIterator())
            {
                templateDatasets.Initalize(templateWorkspace, esriDatasetType.esriDTAny);
                foreach (IDataset templateDataset in templateDatasets)
                {
                    // Datasets that aren't tables have no fields to compare and are skipped.
                    if (!(templateDataset is ITable))
                    {
                        continue;
                    }
                    try
                    {
                        // Null when the project has no counterpart, and then there is nothing to
                        // widen.
                        IDataset targetDataset = FindTargetDataset(templateDataset, workspaceName.Workspace);
                        if (targetDataset != null)
                        {
                            ExpandShortStringFields((ITable) templateDataset, (ITable) targetDataset);
                        }
                    }
                    catch (CantAccessDatasetException ex)
                    {
                        Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_DATASET_TEMPLATE, ex.DatasetName), EventType.Warning);
                    }
                }
                LogUnopenedDatasets(templateDatasets);
            }
        }

        private void ExpandShortStringFields(ITable templateTable, ITable targetTable)
        {
            // Fields are collected first and changed only afterwards, so the target table's fields
            // stay the same while the template fields are scanned.
            var fieldsToExpand = new List<IField>();
            for (int i = 0; i < templateTable.Fields.FieldCount; ++i)
            {
                IField templateField = templateTable.Fields.get_Field(i);
                if (templateField.Type != esriFieldType.esriFieldTypeString)
                {
                    continue;
                }
                int targetIndex = targetTable.FindField(templateField.Name);
                if (targetIndex < 0)
                {
                    continue;
                }
                IField targetField = targetTable.Fields.get_Field(targetIndex);
                // Example: a template length of 50 against a target length of 20 is expanded, a
                // target length of 80 is left alone, and fields of other types are skipped.
                if (targetField.Type == esriFieldType.esriFieldTypeString && targetField.Length < templateField.Length)
                {
                    fieldsToExpand.Add(templateField);
                }
            }

            foreach (IField templateField in fieldsToExpand)
            {
                try
                {
                    ExpandField(templateField, targetTable);
                }
                catch (Exception ex)
                {
                    // The entry names the table and field, for example Pipes.Name, followed by the
                    // exception message.
                    Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_FIELD_TEMPLATE, ((IDataset) targetTable).Name + "." + templateField.Name) + Environment.NewLine + ex.Message, EventType.Critical);
                }
            }
        }

        private void ExpandField(IField templateField, ITable targetTable)
        {
            string fieldName = templateField.Name;
            string temporaryName = fieldName + TEMPORARY_FIELD_SUFFIX;

            // Cloned so the template field is not changed; the temporary field takes the
            // template's length, so the shorter target values always fit.
            var temporaryField = (IField) ((IClone) templateField).Clone();
            var temporaryFieldEdit = (IFieldEdit) temporaryField;
            temporaryFieldEdit.Name_2 = temporaryName;
            temporaryFieldEdit.AliasName_2 = temporaryName;
            temporaryFieldEdit.Domain_2 = null;
            targetTable.AddField(temporaryField);

            // The order matters: the values must be in the temporary field before the original is
            // deleted, and the new field must exist before they are copied back.
            CopyFieldValues(targetTable, fieldName, temporaryName);
            targetTable.DeleteField(targetTable.Fields.get_Field(targetTable.FindField(fieldName)));

            // Added again as a fresh clone, so it takes the template's name, alias, length and
            // domain.
            targetTable.AddField((IField) ((IClone) templateField).Clone());
            CopyFieldValues(targetTable, temporaryName, fieldName);
            targetTable.DeleteField(targetTable.Fields.get_Field(targetTable.FindField(temporaryName)));
        }

        private static void CopyFieldValues(ITable table, string sourceFieldName, string targetFieldName)
        {
            int sourceIndex = table.FindField(sourceFieldName);
            int targetIndex = table.FindField(targetFieldName);
            // A null filter makes the update cursor visit every row, and each row is written back
            // in place.
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // Copying into a field at least as long as the source never shortens a value;
                    // a 20-character value fits into a 50-character field.
                    row.set_Value(targetIndex, row.get_Value(sourceIndex));
                    cursor.UpdateCurrent();
                }
            }
        }

        public override string TaskName
        {
            get { return Resources.EXPAND_STRING_FIELD_TASK_NAME; }
        }
    }
}
