/*
 * Moves a project's data from tables named by old names into tables named by new names, using
 * renaming rules read from an XML resource in the assembly. DoPerform loads the rules, runs
 * AddMissingDatasetsTask so the target datasets exist, copies rows inside one edit operation, then
 * deletes the old datasets. For each dataset with a rule, ConstructNextContext maps source field
 * indexes to target indexes and PerformTransferingStep inserts the rows. The Connection dataset
 * also gets its AreaDatasetName values rewritten to new class names. Deletion relies on the
 * IsFeatureClass flags set during the copy, so the copy must run first.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace ProjectUpdater.Tasks.HystemExtran.HeRenaming
{
    class TranslateHeToGermanTask : ProjectUpdateSubTask
    {
        #region Constants

        /// <summary>
        /// Connection rows hold dataset names in AreaDatasetName, and these names must follow the
        /// renaming too.
        /// </summary>
        private static class Constants
        {
            public const string CONNECTION_ENGLISH_DATASET_NAME = "Connection";
            public const string AREA_DATASET_NAME_ENGLISH_FIELD_NAME = "AreaDatasetName";
        }

        #endregion

        /// <summary>
        /// Passed to AddMissingDatasetsTask so the target datasets are created from this template
        /// before any copy.
        /// </summary>
        public ICalveNiaTemplateDataset TemplateDataset { get; set; }

        public override string TaskName
        {
            get { return Properties.Resources.TRANSLATE_DATABASE_TO_GERMAN_TASK_NAME; }
        }

        #region Private methods

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            RenamingRulesXmlDeserializer deserializer = new RenamingRulesXmlDeserializer();
            // The rules are read by their exact manifest resource name, so moving or renaming the
            // embedded XML breaks loading.
            System.IO.Stream rulesStream = GetType().Assembly.GetManifestResourceStream("ProjectUpdater.Tasks.HeRenaming.HeTranslationRules.xml");
            RenamingRules rules = deserializer.Deserialize(rulesStream);

            // Creating the missing datasets first lets ConstructNextContext find both the old and
            // the new dataset.
            IUpdateTask proxyAddTask = new AddMissingDatasetsTask { Log = Log, TemplateDataset = TemplateDataset};
            proxyAddTask.Perform(workspaceName);

            // Deletion runs only after the copy returns; if the copy throws, the exception leaves
            // DoPerform and the old datasets remain.
            TransferDataBetweenTables(rules, workspaceName.Workspace);
            DeleteOldDatasets(rules, workspaceName.Workspace);
        }

        private void TransferDataBetweenTables(RenamingRules rules, IWorkspace workspace)
        {
            ((IWorkspaceEdit) workspace).StartEditing(false);
            ((IWorkspaceEdit) workspace).StartEditOperation();
            // Every copy runs inside one edit operation. If any step fails, the operation is
            // aborted, none of the copied rows are saved, and the error is logged and passed on, so
            // the old tables are not deleted.
            try
            {
                TransferDataBetweenTablesWithinEditing(rules, workspace);

                ((IWorkspaceEdit) workspace).StopEditOperation();
                ((IWorkspaceEdit)workspace).StopEditing(true);
            }
            catch (Exception exception)
            {
                Log.AddEntry(TaskName, exception.Message, EventType.Error);

                ((IWorkspaceEdit) workspace).AbortEditOperation();
                ((IWorkspaceEdit)workspace).StopEditing(false);
                // The bare throw passes the original exception and stack trace on after the edit
                // is rolled back.
                throw;
            }
        }

        /// <summary>
        /// Datasets with no rule, or with no matching old or new table, are skipped. The
        /// IsFeatureClass flag is set only on rules for datasets this loop visits.
        /// </summary>
        private void TransferDataBetweenTablesWithinEditing(RenamingRules rules, IWorkspace workspace)
        {
            using (SafeDatasetIterator iterator = new SafeDatasetIterator())
            {
                iterator.Initalize(workspace, esriDatasetType.esriDTAny);
                foreach (IDataset dataset in iterator)
                {
                    ClassRenamingRules classRules = rules.GetClassRenamingRules(dataset.Name);
                    if (classRules == null)
                    {
                        continue;
                    }
                    // The flag goes to DatasetConnection for both the old and the new name, and
                    // DeleteOldDatasets reads it later.
                    classRules.IsFeatureClass = dataset is IFeatureClass;

                    var transferContext = ConstructNextContext(workspace, classRules);
                    if (transferContext == null || !transferContext.IsValid())
                    {
                        continue;
                    }

                    PerformTransferingStep(transferContext);
                    // The Connection target is rewritten only after its rows have been inserted,
                    // so the update cursor sees the copied values.
                    if (classRules.OldClassName == Constants.CONNECTION_ENGLISH_DATASET_NAME)
                    {
                        UpdateConnections(rules, transferContext);
                    }
                }
                
                LogUnopenedDatasets(iterator);
            }
        }

        /// <summary>
        /// One row buffer is reused for every source row; each row writes the same mapped fields
        /// again, so no mapped value carries over from the row before.
        /// </summary>
        private void PerformTransferingStep(ElementaryExecutingContext transferContext)
        {
            using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(transferContext.TargetDataset, true))
            {
                IRowBuffer buffer = transferContext.TargetDataset.CreateRowBuffer();
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(transferContext.SourceDataset, new QueryFilter(), true))
                {
                    foreach (IRow row in cursor.Rows)
                    {
                        foreach (var pair in transferContext.FieldMapping)
                        {
                            buffer.set_Value(pair.Value, row.get_Value(pair.Key));
                        }
                        // Geometry is left out of FieldMapping and copied here through ShapeCopy;
                        // the buffer is cast to IFeatureBuffer whenever the source row is a
                        // feature.
                        if (row is IFeature)
                        {
                            ((IFeatureBuffer) buffer).Shape = ((IFeature) row).ShapeCopy;
                        }

                        insertCursor.InsertRow(buffer);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the old or the new dataset is missing from the workspace. Otherwise it
        /// builds the source-index to target-index map for the copy.
        /// </summary>
        private ElementaryExecutingContext ConstructNextContext(IWorkspace workspace, ClassRenamingRules classRules)
        {
            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace) workspace;
            bool isFeatureClass = classRules.IsFeatureClass;
            var sourceConnection = new DatasetConnection(classRules.OldClassName, isFeatureClass);
            var targetConnection = new DatasetConnection(classRules.NewClassName, isFeatureClass);
            
            if (!sourceConnection.ExistsInWorkspace(featureWorkspace) || 
                !targetConnection.ExistsInWorkspace(featureWorkspace))
            {
                return null;
            }

            ITable sourceTable = sourceConnection.OpenAsTable(featureWorkspace);
            ITable targetTable = targetConnection.OpenAsTable(featureWorkspace);
            ElementaryExecutingContext result = new ElementaryExecutingContext
                                                    {
                                                        SourceDataset = sourceTable,
                                                        TargetDataset = targetTable
                                                    };

            int i;
            for (i = 0; i < sourceTable.Fields.FieldCount; i ++)
            {
                IField field = sourceTable.Fields.get_Field(i);
                // Non-editable, object ID and geometry fields are not mapped: the target assigns
                // its own IDs, and shapes are copied separately.
                if (!field.Editable ||
                        field.Type == esriFieldType.esriFieldTypeOID ||
                        field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    continue;
                }
                string newName = classRules.GetReplacmentByOldName(field.Name);
                int targetIndex;

                // The rule's new name is tried first, then the source field's own name. For
                // example, if source field 3 "A" has a rule to "B" and the target has "B" at 5,
                // the map gets 3→5; if the target lacks "B", "A" is looked up instead. A dropped
                // field gives null and also falls back to its old name.
                if (!string.IsNullOrEmpty(newName))
                {
                    targetIndex = targetTable.FindField(newName);
                    if (targetIndex >= 0)
                    {
                        result.FieldMapping[i] = targetIndex;
                        continue;
                    }
                }

                targetIndex = targetTable.FindField(field.Name);
                if (targetIndex >= 0)
                {
                    result.FieldMapping[i] = targetIndex;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs after the edit session has ended. For each rule it deletes the old dataset only
        /// when both the old and the new dataset exist.
        /// </summary>
        private void DeleteOldDatasets(RenamingRules rules, IWorkspace workspace)
        {
            foreach (ClassRenamingRules classRenamingRules in rules.ClassRules)
            {
                DatasetConnection sourceConnection =
                    new DatasetConnection(classRenamingRules.OldClassName, classRenamingRules.IsFeatureClass);
                DatasetConnection targetConnection =
                    new DatasetConnection(classRenamingRules.NewClassName, classRenamingRules.IsFeatureClass);

                if (!sourceConnection.ExistsInWorkspace((IFeatureWorkspace) workspace) ||
                    !targetConnection.ExistsInWorkspace((IFeatureWorkspace) workspace))
                {
                    continue;
                }

                ITable sourceTable = sourceConnection.OpenAsTable((IFeatureWorkspace)workspace);
                ((IDataset)sourceTable).Delete();
            }
        }

        /// <summary>
        /// Looks up the new name of the AreaDatasetName field under the Connection rule. For each
        /// target row whose value is an old class name, it writes that class's new name; other
        /// values are left as they are. The Connection rule always exists here because the caller
        /// only calls this for that rule.
        /// </summary>
        private void UpdateConnections(RenamingRules rules, ElementaryExecutingContext transferContext)
        {
            ClassRenamingRules classRenamingRules = rules.GetClassRenamingRules(Constants.CONNECTION_ENGLISH_DATASET_NAME);
            FieldRenamingRule fieldRenaming = classRenamingRules.FieldRules.Find(
                    rule => rule.OldFieldName == Constants.AREA_DATASET_NAME_ENGLISH_FIELD_NAME);
            if (fieldRenaming == null)
            {
                return;
            }

            int index = transferContext.TargetDataset.FindField(fieldRenaming.NewFieldName);
            if (index < 0)
            {
                return;
            }
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(transferContext.TargetDataset, new QueryFilter()))
            {
                foreach (IRow row in cursor.Rows)
                {
                    string value = Convert.ToString(row.get_Value(index));
                    var classRules = rules.GetClassRenamingRules(value);
                    if (classRules != null)
                    {
                        row.set_Value(index, classRules.NewClassName);
                        cursor.UpdateCurrent();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Pairs the old and new tables with FieldMapping, from source field index to target field
        /// index.
        /// </summary>
        private class ElementaryExecutingContext
        {
            public ElementaryExecutingContext()
            {
                FieldMapping = new Dictionary<int, int>();
            }

            public ITable SourceDataset { get; set; }
            public ITable TargetDataset { get; set; }
            public IDictionary<int, int> FieldMapping { get; set; }

            public bool IsValid()
            {
                return SourceDataset != null && TargetDataset != null;
            }
        }
    }

}
