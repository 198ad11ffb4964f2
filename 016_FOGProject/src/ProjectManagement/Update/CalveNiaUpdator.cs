/*
 * Runs a project database update as a fixed order of optional subtasks. Perform validates the
 * required inputs, then updates structure (distance projection, missing datasets and fields,
 * tabular coordinate system), then attribute indices and the map document, then field data. It
 * stamps the project version only if the shared Log holds no Critical entry. Each subtask runs
 * through PerformTask, which shares the Log, turns exceptions into Critical entries and steps a
 * progress bar that is sized lazily on the first step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace FOG.Project.ProjectManagement.Update
{
    public abstract class CalveNiaUpdator : ProgressBarLoggingTask, ICalveNiaUpdator, ICalveNiaUpdaterImpl
    {
        public ICalveNiaWorkspaceName WorkspaceName
        {
            get;
            set;
        }

        protected IWorkspace Workspace
        {
            get { return WorkspaceName.Workspace; }
        }

        public string Caption
        {
            get;
            protected set;
        }
        
        public string TypeName
        {
            get;
            protected set;
        }

        public ICalveNiaTemplateDataset TemplateDataset
        {
            get;
            set;
        }

        public FogInvariantRepositoryDescription RepositoryLayout
        {
            get;
            set;
        }

        /// <summary>
        /// Included tasks in this list are counted toward the progress maximum; setting IsIncluded
        /// here affects both execution and the count.
        /// </summary>
        public IList<ProjectUpdateSubTask> UpdateTasks
        {
            get;
            set;
        }

        /// <summary>
        /// Tasks in this list are counted toward the progress maximum whether or not they are
        /// included.
        /// </summary>
        public IList<ProjectUpdateSubTask> PrivateUpdateTasks
        {
            get;
            set;
        }

        public CalveNiaUpdaterProjectContext ProjectContext
        {
            get;
            set;
        }

        /// <summary>
        /// The subtask instances are created once per updater and reused; the properties they need
        /// are assigned just before each run.
        /// </summary>
        protected UpdateFieldsAndDatasetsTask m_missingDatasetsAndFieldsTask = new UpdateFieldsAndDatasetsTask();
        protected SynchronizeFieldDataWithFieldFormatTask m_synchronizeFieldDataWithFieldFormatTask = new SynchronizeFieldDataWithFieldFormatTask();

        protected readonly RecreateAttributeIndicesTask m_recreateAttributeIndicesTask = new RecreateAttributeIndicesTask();
        protected ReplaceMapDocumentWithDefaultTask m_replaceMapTask = new ReplaceMapDocumentWithDefaultTask();
        protected UseMapProjectionAsDistanceProjectionTask m_useMapProjectionAsDistanceProjectionTask = new UseMapProjectionAsDistanceProjectionTask();
        protected UpdateProjectVersionTask m_updateProjectVersionTask = new UpdateProjectVersionTask();
        protected ChangeCoordinateSystemForTabularTask m_changeTabularCoordinateSystemTask = new ChangeCoordinateSystemForTabularTask();

        protected CalveNiaUpdator()
        {
            PrivateUpdateTasks = new List<ProjectUpdateSubTask>
                                {
                                    m_synchronizeFieldDataWithFieldFormatTask
                                };

            UpdateTasks = new List<ProjectUpdateSubTask>
                              {
                                  m_missingDatasetsAndFieldsTask,
                                  m_replaceMapTask,
                                  m_recreateAttributeIndicesTask,
                                  m_changeTabularCoordinateSystemTask,
                                  m_useMapProjectionAsDistanceProjectionTask
                              };
        }

        /// <summary>
        /// On the first step, Maximum is still 0, so the bar is sized to GetMaxProgressPosition and
        /// stepped once; with three included update tasks and one private task it is sized to 4 and
        /// moves to 1. A maximum of 0 drops the bar, so later steps do nothing.
        /// </summary>
        protected void StepProgressBar()
        {
            if (ProgressBar != null && Workspace != null)
            {
                // ReSharper disable CompareOfFloatsByEqualityOperator
                if (ProgressBar.Maximum == 0)
                // ReSharper restore CompareOfFloatsByEqualityOperator
                {
                    int maxProgressPosition = GetMaxProgressPosition();
                    if (maxProgressPosition == 0)
                    {
                        ProgressBar = null;
                        return;
                    }
                    ProgressBar.Initialize(String.Empty, maxProgressPosition);
                    ProgressBar.Step();
                }
                else
                {
                    ProgressBar.Step();
                }
            }
        }

        /// <summary>
        /// The order matters: field data synchronization reads defaults that the dataset task
        /// produced during the structure update.
        /// </summary>
        public void Perform()
        {
            Validate();
            InitializeLogByDefaultIfNull();

            UpdateDatabaseStructure();
            OnDatabaseStructureUpdated();
            UpdateDatabaseContent();

            // PerformTask logs each thrown exception as Critical, so the failure of any subtask
            // skips the version update.
            if (Log.All(e => e.Type != EventType.Critical))
            {
                UpdateProjectVersion();
            }
        }

        protected virtual void Validate()
        {
            if (TemplateDataset == null)
            {
                throw new InvalidOperationException("Template is not specified");
            }
            if (RepositoryLayout == null)
            {
                throw new InvalidOperationException("RepositoryLayout is not specified");
            }
            if (ProjectContext == null)
            {
                throw new InvalidOperationException("ProjectContext is not specified");
            }
        }

        /// <summary>
        /// The distance projection task runs before datasets are completed.
        /// </summary>
        protected virtual void UpdateDatabaseStructure()
        {
            if (m_useMapProjectionAsDistanceProjectionTask.IsIncluded)
            {
                PerformTask(m_useMapProjectionAsDistanceProjectionTask);
            }
            CompleteDatasets();
        }

        /// <summary>
        /// The template and project context are assigned right before each task runs, so changes to
        /// those properties after construction are picked up.
        /// </summary>
        protected virtual void CompleteDatasets()
        {
            if (m_missingDatasetsAndFieldsTask.IsIncluded)
            {
                m_missingDatasetsAndFieldsTask.TemplateDataset = TemplateDataset;
                m_missingDatasetsAndFieldsTask.ProjectContext = ProjectContext;
                PerformTask(m_missingDatasetsAndFieldsTask);
            }

            if (m_changeTabularCoordinateSystemTask.IsIncluded) 
            {
                m_changeTabularCoordinateSystemTask.TemplateDataset = TemplateDataset;
                PerformTask(m_changeTabularCoordinateSystemTask);
            }
        }

        protected virtual void OnDatabaseStructureUpdated()
        {
            UpdateAttributeIndices();
            ReplaceMapDocument();
        }

        private void UpdateAttributeIndices()
        {
            if (m_recreateAttributeIndicesTask.IsIncluded)
            {
                PerformTask(m_recreateAttributeIndicesTask);
            }
        }

        private void ReplaceMapDocument()
        {
            if (m_replaceMapTask.IsIncluded)
            {
                m_replaceMapTask.TemplateDataset = TemplateDataset;
                PerformTask(m_replaceMapTask);
            }
        }

        /// <summary>
        /// Runs only when the missing datasets task is included, because it takes
        /// DefaultsForNewFields from that task.
        /// </summary>
        protected virtual void UpdateDatabaseContent()
        {
            if (m_missingDatasetsAndFieldsTask.IsIncluded)
            {
                m_synchronizeFieldDataWithFieldFormatTask.DefaultsForNewFields =
                    m_missingDatasetsAndFieldsTask.DefaultsForNewFields;
                m_synchronizeFieldDataWithFieldFormatTask.TemplateDataset = TemplateDataset;
                PerformTask(m_synchronizeFieldDataWithFieldFormatTask);
            }
        }

        /// <summary>
        /// Gated on the missing datasets task's IsIncluded flag, not on a flag of the version task.
        /// </summary>
        private void UpdateProjectVersion()
        {
            if (m_missingDatasetsAndFieldsTask.IsIncluded)
            {
                m_updateProjectVersionTask.ProjectContext = ProjectContext;
                PerformTask(m_updateProjectVersionTask);
            }
        }

        protected virtual int GetMaxProgressPosition()
        {
            return UpdateTasks.Count(task => task.IsIncluded) +
                   PrivateUpdateTasks.Count;
        }

        /// <summary>
        /// Exceptions do not escape, so later subtasks still run after one fails; the progress step
        /// is in finally, so it happens for both success and failure.
        /// </summary>
        protected void PerformTask(IUpdateTask task)
        {
            task.Log = Log;
            try
            {
                task.Perform(WorkspaceName);
            }
            catch (Exception ex)
            {
                Log.AddEntry(task.TaskName, ex.Message, EventType.Critical);
            }
            finally
            {
                StepProgressBar();
            }
        }
    }
}
