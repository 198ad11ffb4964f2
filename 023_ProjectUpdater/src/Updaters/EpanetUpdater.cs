/*
 * Provides the base updater for external project types and the Epanet updater built on it. The
 * base fixes the default subtask list and runs the fields-and-datasets task, handing it the
 * template dataset first. The version update runs only when that same task is included.
 * EpanetUpdater sets its template dataset and map document, then adds GUID update tasks that run
 * after the database structure is updated.
 */
using System.Collections.Generic;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Tasks;

namespace ProjectUpdater.Updaters
{
    public abstract class FogExternalProjectUpdator : CalveNiaUpdator
    {
        private readonly ExternalUpdateProjectVersionTask m_updateProjectVersionTask;

        protected FogExternalProjectUpdator()
        {
            m_updateProjectVersionTask = new ExternalUpdateProjectVersionTask();
            m_missingDatasetsAndFieldsTask = new ExternalUpdateFieldsAndDatasetsTask();
            // The version task is not in this list; it runs only through UpdateProjectVersion.
            UpdateTasks = new List<ProjectUpdateSubTask>
                              {
                                  m_missingDatasetsAndFieldsTask,
                                  m_replaceMapTask,
                                  m_recreateAttributeIndicesTask
                              };
        }

        public FOG.Interfaces.ProjectTypes ProjectType { get; set; }

        protected override void CompleteDatasets()
        {
            if (m_missingDatasetsAndFieldsTask.IsIncluded)
            {
                // The template must be assigned before the task runs, because the task builds
                // missing datasets from it.
                m_missingDatasetsAndFieldsTask.TemplateDataset = TemplateDataset;
                PerformTask(m_missingDatasetsAndFieldsTask);
            }
        }

        protected override void UpdateProjectVersion()
        {
            // Whether the version is updated depends on the fields-and-datasets task's IsIncluded
            // flag, not on a flag of the version task.
            if (m_missingDatasetsAndFieldsTask.IsIncluded)
            {
                PerformTask(m_updateProjectVersionTask);
            }
        }
    }

    internal class EpanetUpdater : FogExternalProjectUpdator
    {
        private readonly EpanetGuidUpdateTasks m_guidTasks;

        public EpanetUpdater()
        {
            m_guidTasks = new EpanetGuidUpdateTasks();
            Caption = "Epanet";
            TypeName = "Epanet";
            ProjectType = FOG.Interfaces.ProjectTypes.Epanet;
            TemplateDataset = new TemplateDataset(TypeName, Caption)
                                  {
                                      MapDocument = "Epanet.mxd"
                                  };
            ((TemplateDataset)TemplateDataset).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
            // Adding the GUID tasks to UpdateTasks gives them an IsIncluded flag;
            // OnDatabaseStructureUpdated checks that flag.
            UpdateTasks.Add(m_guidTasks);
        }

        /// <summary>
        /// The GUID tasks run before the base class's handling of the structure update.
        /// </summary>
        protected override void OnDatabaseStructureUpdated()
        {
            if (m_guidTasks.IsIncluded)
            {
                PerformTask(m_guidTasks);
            }

            base.OnDatabaseStructureUpdated();
        }
    }
}
