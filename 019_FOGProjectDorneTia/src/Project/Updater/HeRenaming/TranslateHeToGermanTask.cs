/*
 * An update subtask that migrates a workspace from old dataset and field names to new ones, driven
 * by XML rules embedded in the assembly. It first creates any missing datasets from the template,
 * so that target tables exist. It then copies rows from each old dataset into its renamed
 * counterpart inside one edit session, and rewrites dataset names stored in the connection table.
 * Finally it deletes each old dataset whose new counterpart exists. The IsFeatureClass flags set
 * during the transfer are reused by the deletion step.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.DorneTia.Properties;
using System.IO;

namespace FOG.Project.DorneTia.Project.Updater.HeRenaming
{
    class TranslateHeToGermanTask :
        ProjectUpdateSubTask
    {
        /// <summary>
        /// Old name of the connection dataset. After its rows are copied, UpdateConnections
        /// rewrites the dataset names stored in them.
        /// </summary>
        private const string CONNECTION_ENGLISH_DATASET_NAME =
            @"Connection";

        /// <summary>
        /// Old name of the connection field whose values are themselves dataset names.
        /// </summary>
        private const string AREA_DATASET_NAME_ENGLISH_FIELD_NAME =
            @"AreaDatasetName";

        /// <summary>
        /// Passed to AddMissingDatasetsTask so the new datasets can be created before rows are
        /// copied into them.
        /// </summary>
        public ICalveNiaTemplateDataset TemplateDataset { get; set; }

        protected override void DoPerform(
            ICalveNiaWorkspaceName workspaceName)
        {
            RenamingRulesXmlDeserializer deserializer =
                new RenamingRulesXmlDeserializer();
            Stream stream = typeof(TranslateHeToGermanTask).Assembly.
                GetManifestResourceStream(
                    @"FOG.Project.DorneTia.Project.Updater.HeRenaming.HeTranslationRules.xml");
            RenamingRules rules = deserializer.Deserialize(stream);
            // Runs before the transfer because ConstructNextContext returns null unless both the
            // old and the new dataset exist.
            IUpdateTask addMissing = new AddMissingDatasetsTask
            {
                Log = Log,
                TemplateDataset = this.TemplateDataset
            };
            addMissing.Perform(workspaceName);
            TransferDataBetweenTables(rules, workspaceName.Workspace);
            // This does not run after a failed transfer, because TransferDataBetweenTables logs and
            // rethrows the exception.
            DeleteOldDatasets(rules, workspaceName.Workspace);
        }

        /// <summary>
        /// All datasets are copied inside a single edit operation. Success stops editing and saves.
        /// Any exception is logged, the operation is aborted, editing stops without saving, and the
        /// exception is rethrown so DoPerform stops.
        /// </summary>
        private void TransferDataBetweenTables(RenamingRules rules, IWorkspace workspace)
        {
            ((IWorkspaceEdit)workspace).StartEditing(false);
            ((IWorkspaceEdit)workspace).StartEditOperation();
            try
            {
                TransferDataBetweenTablesWithinEditing(rules, workspace);
                ((IWorkspaceEdit)workspace).StopEditOperation();
                ((IWorkspaceEdit)workspace).StopEditing(true);
            }
            catch (Exception e)
            {
                Log.AddEntry(
                    TaskName,
                    e.Message,
                    EventType.Error);
                ((IWorkspaceEdit)workspace).AbortEditOperation();
                ((IWorkspaceEdit)workspace).StopEditing(false);
                throw;
            }
        }
        /// <summary>
        /// Every dataset in the workspace is checked against the rules by name; datasets without a
        /// rule are ignored. Datasets the iterator could not open are logged after the loop.
        /// </summary>
        private void TransferDataBetweenTablesWithinEditing(RenamingRules rules, IWorkspace workspace)
        {
            using (SafeDatasetIterator iterator = new SafeDatasetIterator())
            {
                iterator.Initalize(workspace, esriDatasetType.esriDTAny);
                foreach (IDataset dataset in iterator)
                {
                    ClassRenamingRules classRule =
                        rules.GetClassRenamingRules(dataset.Name);
                    if (classRule != null)
                    {
                        // DatasetConnection opens the tables with this flag, and DeleteOldDatasets
                        // reads it again. Rules whose dataset is not met here keep false.
                        classRule.IsFeatureClass = dataset is IFeatureClass;
                        ElementaryExecutingContext context =
                            ConstructNextContext(workspace, classRule);
                        if (context != null && context.IsValid())
                        {
                            PerformTransferingStep(context);
                            // The connection rows are rewritten after the copy so that they name
                            // datasets by their new names.
                            if (classRule.OldClassName == CONNECTION_ENGLISH_DATASET_NAME)
                            {
                                UpdateConnections(rules, context);
                            }
                        }
                    }
                }
                LogUnopenedDatasets(iterator);
            }
        }

        /// <summary>
        /// A single row buffer is reused for every inserted row. Target fields outside FieldMapping
        /// are never set on it. Features also get a copy of their shape, because geometry fields
        /// are excluded from the mapping.
        /// </summary>
        private void PerformTransferingStep(
            ElementaryExecutingContext transferContext)
        {
            using (FOGCursor targetCursor = FOGCursor.MakeInsertCursor(
                transferContext.TargetDataset, true))
            {
                IRowBuffer targetRowBuffer = transferContext.TargetDataset.CreateRowBuffer();

                using (FOGCursor sourceCursor = FOGCursor.MakeSearchCursor(
                    transferContext.SourceDataset, new QueryFilterClass(), true))
                {
                    foreach (IRow sourceRow in sourceCursor.Rows)
                    {
                        foreach (KeyValuePair<int, int> pair in transferContext.FieldMapping)
                        {
                            targetRowBuffer.
                                set_Value(
                                    pair.Value,
                                    sourceRow.get_Value(pair.Key));

                        }
                        if (sourceRow is IFeature)
                        {
                            ((IFeatureBuffer)targetRowBuffer).Shape =
                                ((IFeature)sourceRow).ShapeCopy;
                        }
                        targetCursor.InsertRow(targetRowBuffer);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when either table is missing. Otherwise it maps source field indexes to
        /// target field indexes, skipping non-editable, geometry and OID fields. A renamed field
        /// found in the target is used first. If there is none, for example because no rule exists
        /// or the field is marked removed, a target field with the same name is used. If neither
        /// exists, the field is not copied. Example: source field 3 renamed to a name found at
        /// target index 5 gives mapping 3→5.
        /// </summary>
        private ElementaryExecutingContext ConstructNextContext(
            IWorkspace workspace,
            ClassRenamingRules classRules)
        {
            IFeatureWorkspace featureWorkspace = ((IFeatureWorkspace)workspace);
            bool isFeatureClass = classRules.IsFeatureClass;
            DatasetConnection sourceConnection =
                new DatasetConnection(
                    classRules.OldClassName,
                    isFeatureClass);
            DatasetConnection targetConnection =
                new DatasetConnection(
                    classRules.NewClassName,
                    isFeatureClass);
            if ((!sourceConnection.ExistsInWorkspace(featureWorkspace))
                || (!targetConnection.ExistsInWorkspace(featureWorkspace)))
            {
                return null;
            }
            ITable sourceDataset = sourceConnection.OpenAsTable(featureWorkspace);
            ITable targetDataset = targetConnection.OpenAsTable(featureWorkspace);
            ElementaryExecutingContext result =
                new ElementaryExecutingContext
                {
                    SourceDataset = sourceDataset,
                    TargetDataset = targetDataset
                };
            for (int i = 0; i < sourceDataset.Fields.FieldCount; i++)
            {
                IField field = sourceDataset.Fields.get_Field(i);
                if (field.Editable 
                    && field.Type != esriFieldType.esriFieldTypeGeometry
                    && field.Type != esriFieldType.esriFieldTypeOID)
                {
                    string targetFieldName =
                        classRules.GetReplacmentByOldName(field.Name);
                    if (!string.IsNullOrEmpty(targetFieldName))
                    {
                        int targetFieldIndex =
                            targetDataset.FindField(targetFieldName);
                        if (targetFieldIndex >= 0)
                        {
                            result.FieldMapping[i] =
                                targetFieldIndex;
                            continue;
                        }
                    }
                    int targetFieldByOldNameIndex =
                        targetDataset.FindField(field.Name);
                    if (targetFieldByOldNameIndex >= 0)
                    {
                        result.FieldMapping[i] =
                            targetFieldByOldNameIndex;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only deletes when both the old and the new dataset exist, so a dataset with no created
        /// counterpart is kept.
        /// </summary>
        private void DeleteOldDatasets(RenamingRules rules, IWorkspace workspace)
        {
            foreach (ClassRenamingRules classRules in rules.ClassRules)
            {
                DatasetConnection sourceConnection =
                    new DatasetConnection(
                        classRules.OldClassName,
                        classRules.IsFeatureClass);
                DatasetConnection targetConnection =
                    new DatasetConnection(
                        classRules.NewClassName,
                        classRules.IsFeatureClass);
                if (sourceConnection.ExistsInWorkspace((IFeatureWorkspace)workspace)
                    && targetConnection.ExistsInWorkspace((IFeatureWorkspace)workspace))
                {
                    ITable table = sourceConnection.OpenAsTable((IFeatureWorkspace)workspace);
                    ((IDataset)table).Delete();
                }
            }
        }

        /// <summary>
        /// Each stored area dataset name is treated as an old class name and replaced with that
        /// class's new name. For example, a value X with rule X→Y becomes Y. Values with no class
        /// rule, and tables lacking the renamed field or its rule, are left unchanged.
        /// </summary>
        private void UpdateConnections(
            RenamingRules rules, ElementaryExecutingContext transferContext)
        {
            ClassRenamingRules classRule =
                rules.GetClassRenamingRules(CONNECTION_ENGLISH_DATASET_NAME);
            // classRule is not null here, because this is only called after the connection rule
            // was found for the current dataset.
            FieldRenamingRule fieldRule =
                classRule.FieldRules.Find(
                    (FieldRenamingRule rule) =>
                        rule.OldFieldName == AREA_DATASET_NAME_ENGLISH_FIELD_NAME);
            if (fieldRule == null)
            {
                return;
            }
            int areaNamefieldIndex =
                transferContext.TargetDataset.FindField(fieldRule.NewFieldName);
            if (areaNamefieldIndex < 0)
            {
                return;
            }
            using (FOGCursor cursor =
                FOGCursor.MakeUpdateCursor(
                    transferContext.TargetDataset,
                    new QueryFilterClass()))
            {
                foreach (IRow row in cursor.Rows)
                {
                    string before = Convert.ToString(row.get_Value(areaNamefieldIndex));
                    ClassRenamingRules areaClassRules =
                        rules.GetClassRenamingRules(before);
                    if (areaClassRules != null)
                    {
                        row.set_Value(areaNamefieldIndex, areaClassRules.NewClassName);
                        cursor.UpdateCurrent();
                    }
                }
            }
        }

        public override string TaskName
        {
            get
            {
                return
                    FOG.Project.DorneTia.Properties.Resources.
                        TRANSLATE_DATABASE_TO_GERMAN_TASK_NAME;
            }
        }

        /// <summary>
        /// Pairs an opened old table with its new table, plus the source-to-target field index map
        /// used when copying rows.
        /// </summary>
        class ElementaryExecutingContext
        {
            public ElementaryExecutingContext()
            {
                FieldMapping = new Dictionary<int, int>();
            }

            public ITable SourceDataset { get; set; }
            public ITable TargetDataset { get; set; }

            public IDictionary<int, int> FieldMapping { get; set; }

            /// <summary>
            /// ConstructNextContext always sets both tables, so this only rejects partly built
            /// contexts.
            /// </summary>
            public bool IsValid()
            {
                return SourceDataset != null && TargetDataset != null;
            }
        }
    }
}
