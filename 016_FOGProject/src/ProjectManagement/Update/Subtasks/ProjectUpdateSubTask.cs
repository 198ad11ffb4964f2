using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    /// <summary>
    /// Base of the project update steps: Perform hands the task to the executor CreateExecutor gives,
    /// which runs DoPerform against the project workspace. IsIncluded tells the updater whether to run
    /// the step.
    /// </summary>
    public abstract class ProjectUpdateSubTask : ProgressBarLoggingTask, IUpdateTask, IUpdateTaskImpl
    {
        public bool IsIncluded { get; set; }

        public abstract string TaskName { get; }

        public void Perform(ICalveNiaWorkspaceName workspaceName)
        {
            CreateExecutor().PerformTask(this, workspaceName);
        }

        void IUpdateTaskImpl.Perform(ICalveNiaWorkspaceName workspaceName)
        {
            DoPerform(workspaceName);
        }

        protected abstract void DoPerform(ICalveNiaWorkspaceName workspaceName);

        /// <summary>
        /// The plain executor runs the task as it is; tasks that must run in an edit session return
        /// a DatabaseEditingTaskExecutor.
        /// </summary>
        protected virtual TaskExecutor CreateExecutor()
        {
            return new TaskExecutor();
        }

        /// <summary>
        /// Opens the project's dataset of the template dataset's name and kind; null when the
        /// project has no such dataset.
        /// </summary>
        protected IDataset FindTargetDataset(IDataset templateDataset, IWorkspace workspace)
        {
            if (!((IWorkspace2) workspace).get_NameExists(templateDataset.Type, templateDataset.Name))
            {
                return null;
            }
            try
            {
                var featureWorkspace = (IFeatureWorkspace) workspace;
                if (templateDataset.Type == esriDatasetType.esriDTFeatureClass)
                {
                    return (IDataset) featureWorkspace.OpenFeatureClass(templateDataset.Name);
                }
                if (templateDataset.Type == esriDatasetType.esriDTTable)
                {
                    return (IDataset) featureWorkspace.OpenTable(templateDataset.Name);
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new CantAccessDatasetException(ex) { DatasetName = templateDataset.Name };
            }
        }

        /// <summary>
        /// Writes a warning for each dataset the iterator could not open.
        /// </summary>
        protected void LogUnopenedDatasets(SafeDatasetIterator iterator)
        {
            InitializeLogByDefaultIfNull();
            foreach (string datasetName in iterator.FailedDatasetNames)
            {
                Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_DATASET_TEMPLATE, datasetName), EventType.Warning);
            }
        }
    }
}
