/*
 * Moves a local project to the server repository. UploadProject reloads the server workspace and
 * replaces any existing server copy after a version check that may ask the user. For new uploads
 * it creates the city directory. It then copies the data through ProjectDataCopier and loads the
 * result on the server. CompleteSuccessfulUploading updates the server metadata, records the
 * upload time and removes the local project. Any failure there triggers a rollback before the
 * error is rethrown. The upload ends without error when the reload fails, the copier returns null,
 * or the loaded project cannot be found.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    internal class CalveNiaUploader
    {
        public CalveNiaRepository Repository { get; set; }
        public IFOGFileSystem FileSytem { get; set; }
        public CalveNiaDataCopier ProjectDataCopier { get; set; }
        public IWin32Window ParentWindow { get; set; }

        public void UploadProject(ICalveNia project)
        {
            // A failed workspace reload ends the upload without raising an error.
            var serverRepository = Repository.ServerRepository;
            if (!serverRepository.ReloadServerWorkspace(Repository.ServerDir, Repository.WorkspaceDir.FullName))
                return;

            // This server path mirrors the local project's location. It is used both to find an
            // existing server copy and to derive the target directory.
            string modelPath = serverRepository.GetServerPathFromLocalProject(project, string.Empty);
            var serverProject = serverRepository.GetProject(modelPath);
            if (serverProject != null)
            {
                string version = serverProject.Metadata.Version;
                // Only a "Copy" version, or a "Master" version the user confirms, may be replaced.
                // Anything else raises the warning and leaves the server copy in place.
                if (!CanDeleteServerVersion(version))
                    throw new CalveNiaManagementWarningException(Resources.ERROR_CANT_UPLOAD_PROJECT);
                serverRepository.DeleteProject(serverProject);
            }

            string localModelCatalogue = project.Metadata.ModelCatalogue;
            string localCityCatalogue = project.Metadata.CityCatalogue;
            var originalDirectory = new DirectoryInfo(Path.GetDirectoryName(modelPath));

            if (serverProject == null)
            {
                FileSytem.AcceptDirectoryCreation();
                // Three ancestors of the model directory are checked before the city directory is
                // created under the ancestor four levels above it. A failed check reports the
                // directory as an invalid server location.
                if (originalDirectory.Parent == null
                    || originalDirectory.Parent.Parent == null
                    || originalDirectory.Parent.Parent.Parent == null)
                    throw new Exception(
                        string.Format(Resources.INVALID_PROJECT_LOCATION_ON_SERVER_TEMPLATE,
                                      originalDirectory.FullName));
                FileSytem.CreateCityDirectory(originalDirectory.Parent.Parent.Parent.Parent.FullName,
                                              localCityCatalogue);
            }

            // The copier returns the new model path. A null result ends the upload quietly, with
            // nothing loaded on the server.
            modelPath = ProjectDataCopier.Copy(Resources.UPLOADING,
                                               project,
                                               originalDirectory,
                                               localCityCatalogue,
                                               localModelCatalogue,
                                               false);
            if (modelPath == null)
                return;

            try
            {
                // A load failure is replaced by a warning that names the new model path.
                serverRepository.LoadProject(modelPath);
            }
            catch (Exception)
            {
                throw new CalveNiaManagementWarningException(Resources.CANT_LOAD_CREATED_PROJECT + " " + modelPath);
            }

            serverProject = serverRepository.GetProject(modelPath);
            if (serverProject == null)
                return;

            CompleteSuccessfulUploading(project, serverProject);
        }
        private void CompleteSuccessfulUploading(ICalveNia project, ICalveNia serverProject)
        {
            // Each step's failure becomes the same upload warning. The outer catch rolls back and
            // then rethrows, so callers still see the error.
            try
            {
                if (!serverProject.Metadata.Update(Repository.IsWorkspace, false))
                    throw new CalveNiaManagementWarningException(Resources.ERROR_CANT_UPLOAD_PROJECT);
                serverProject.Metadata.SetValue("Last Upload", Repository.ConfigurationManager.RepositoryDescription.GetTimeString());
                try
                {
                    serverProject.Metadata.SaveLastModifiedNow(false);
                }
                catch
                {
                    throw new CalveNiaManagementWarningException(Resources.ERROR_CANT_UPLOAD_PROJECT);
                }
                try
                {
                    // The local project is deleted only after the server metadata has been saved.
                    Repository.DeleteProject(project);
                }
                catch
                {
                    throw new CalveNiaManagementWarningException(Resources.ERROR_CANT_UPLOAD_PROJECT);
                }
            }
            catch (Exception)
            {
                RallbackProjectUploading(project, serverProject);
                throw;
            }
        }
        /// <summary>
        /// Restores the local files from the server copy, using the catalogue names stored in the
        /// server metadata. It then reloads the original local model path and deletes the server
        /// copy.
        /// </summary>
        private void RallbackProjectUploading(ICalveNia project, ICalveNia serverProject)
        {
            string initialModelPath = project.MxdFilePath;
            string localModelCatalogue = serverProject.Metadata.ModelCatalogue;
            string localCityCatalogue = serverProject.Metadata.CityCatalogue;
            ProjectDataCopier.RestoreProject(Resources.UPLOADING,
                                             serverProject,
                                             new DirectoryInfo(project.ProjectPath),
                                             localCityCatalogue,
                                             localModelCatalogue);
            Repository.LoadProject(initialModelPath);
            Repository.ServerRepository.DeleteProject(serverProject);
        }
        /// <summary>
        /// Comparison ignores case under the current culture. For example, "copy" passes directly,
        /// "master" prompts a Yes/No dialog, and null or any other version returns false.
        /// </summary>
        private bool CanDeleteServerVersion(string version)
        {
            if (string.Equals("Copy", version, StringComparison.CurrentCultureIgnoreCase))
                return true;
            if (string.Equals("Master", version, StringComparison.CurrentCultureIgnoreCase))
            {
                var result = CommonUtils.ShowMessage(ParentWindow,
                                                     Resources.SERVER_CONTAIN_MASTER_VERSION_CONFIRM,
                                                     Resources.QUESTION_CAPTION,
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                    return true;
            }
            return false;
        }
    }
}
