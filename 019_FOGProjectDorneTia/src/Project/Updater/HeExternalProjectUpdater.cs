/*
 * Registers a translate task with the external project update and runs it ahead of the base
 * structure update. The task is added in the constructor. If it is included at update time, it
 * receives the template dataset and is performed first.
 */
using FOG.Project.ProjectManagement.Update;
using FOG.Project.DorneTia.Project.Updater.HeRenaming;

namespace FOG.Project.DorneTia.Project.Updater
{
    public abstract class HeExternalProjectUpdater : FogExternalProjectUpdator
    {
        readonly TranslateHeToGermanTask m_translateToGerman = new TranslateHeToGermanTask();

        protected HeExternalProjectUpdater()
        {
            Caption = "Hystem Extran";
            UpdateTasks.Add(m_translateToGerman);
        }

        protected override void UpdateDatabaseStructure()
        {
            if (m_translateToGerman.IsIncluded)
            {
                m_translateToGerman.TemplateDataset = TemplateDataset;
                PerformTask(m_translateToGerman);
            }

            base.UpdateDatabaseStructure();
        }
    }
}
