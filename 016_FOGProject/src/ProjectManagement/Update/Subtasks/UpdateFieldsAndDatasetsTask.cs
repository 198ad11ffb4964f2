/*
 * Runs a fixed sequence of child tasks against the template: update domains, add missing datasets,
 * add missing fields, expand string fields and then, only if datasets were added, add those
 * datasets to the map. Each child receives the template just before it runs. The defaults for
 * newly added fields are exposed afterwards through DefaultsForNewFields.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class UpdateFieldsAndDatasetsTask : CompositeUpdateTask {
        public ICalveNiaTemplateDataset TemplateDataset { get; set; }
        public CalveNiaUpdaterProjectContext ProjectContext { get; set; }
        private readonly AddMissingDatasetsTask m_missingDatasetTask = new AddMissingDatasetsTask();
        private readonly AddMissingFieldsTask m_missingFieldsTask = new AddMissingFieldsTask();
        private readonly UpdateDomainsTask m_updateDomainsTask = new UpdateDomainsTask();
         private readonly ExpandStringFieldTask m_expandStringFieldTask = new ExpandStringFieldTask();
        protected UpdateMapContentTask m_addMissingDatasetsToMapTask = new UpdateMapContentTask();

        public UpdateFieldsAndDatasetsTask() {
          
            IsIncluded = true;
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {

            m_updateDomainsTask.TemplateDataset = TemplateDataset;
            PerformTask(m_updateDomainsTask, workspaceName);
            m_missingDatasetTask.TemplateDataset = TemplateDataset;
            PerformTask(m_missingDatasetTask, workspaceName);
            // The new dataset names are read as soon as the dataset task has run, then kept until
            // the map step.
            IList<AddMissingDatasetsTask.DatasetName> newDatasetNames = m_missingDatasetTask.NewDatasetNames;
            m_missingFieldsTask.TemplateDataset = TemplateDataset;
            PerformTask(m_missingFieldsTask, workspaceName);
            // Set only when this task is performed; until then it stays null.
            DefaultsForNewFields = m_missingFieldsTask.DefaultsForNewFields;
            m_expandStringFieldTask.TemplateDataset = TemplateDataset;
            PerformTask(m_expandStringFieldTask, workspaceName);
            // With no new datasets the map task is skipped, and ProjectContext is needed only on
            // this path.
            if (newDatasetNames.Count > 0) {
                m_addMissingDatasetsToMapTask.NewDatasetNames = newDatasetNames;
                m_addMissingDatasetsToMapTask.ProjectContext = ProjectContext;
                PerformTask(m_addMissingDatasetsToMapTask, workspaceName);
            }
        }

        public override string TaskName {
            get
            {
                return FOG.Common.Properties.Resources.UPDATE_DATASETS_AND_FIELDS_TASK_NAME;
            }
        }

        public IList<InsertedFieldDefault> DefaultsForNewFields { get; private set; }
    }
}
