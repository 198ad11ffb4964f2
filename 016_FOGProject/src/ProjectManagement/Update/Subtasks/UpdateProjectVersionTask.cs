/*
 * Writes the running application's full version into the project's metadata file under the Build
 * property. The project context supplies the version and must be set before the task runs. A
 * separate locator finds the metadata file from the workspace name. Validation failures while
 * editing the metadata are logged as critical entries instead of being thrown.
 */
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.ProjectManagement.Update.Abstract;
using FOG.Project.ProjectManagement.Update.Template;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    public class UpdateProjectVersionTask : ProjectUpdateSubTask
    {
        private readonly FogMetadataFileLocator m_metadataFileLocator = new FogMetadataFileLocator();

        public CalveNiaUpdaterProjectContext ProjectContext { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            if (ProjectContext == null)
            {
                throw new System.InvalidOperationException("ProjectContext is null");
            }

            string currentApplicationVersion = GetFogApplicationVersion();
            // The path comes from the workspace name alone, and only the metadata editor below
            // opens the file.
            string metadataFileLocator = m_metadataFileLocator.GetMetadataFilePath(workspaceName);

            UpdateProjectVersionInMetadata(metadataFileLocator, currentApplicationVersion);
        }

        private string GetFogApplicationVersion()
        {
            return ProjectContext.FullApplicationVersion.ToString();
        }

        private void UpdateProjectVersionInMetadata(string metadataFile, string currentApplicationVersion)
        {
            try
            {
                var editor = new FogMetadataExternalEditor(metadataFile);
                // The key is fixed as Build, and its value is the version's ToString text.
                editor.InsertOrUpdateSingleProperty("Build", currentApplicationVersion);
            }
            catch (FogValidationException ex)
            {
                // Only FogValidationException is caught here; other exceptions propagate to the
                // caller of DoPerform.
                Log.AddEntry(TaskName, ex.Message, EventType.Critical);
            }
        }

        public override string TaskName
        {
            get { return FOG.Common.Properties.Resources.UPDATE_PROJECT_VERSION_TASK_NAME; }
        }
    }
}
