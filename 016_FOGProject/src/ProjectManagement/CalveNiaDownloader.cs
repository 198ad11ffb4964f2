/*
 * Turns a server project into a local working copy. DownloadProject resolves the local path,
 * creates the city directory, copies the project with CalveNiaDataCopier.Copy and loads the copy
 * through the repository. It then updates metadata on both sides: the server project is marked
 * Copy, the local one Master, and both get the same download time. It returns the new local
 * project, or null when the input is null, no local path is known, a project already exists there,
 * or loading yields nothing.
 */
using System;
using FOG.Interfaces;
using FOG.Common;
using System.IO;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement
{
    class CalveNiaDownloader
    {

        public CalveNiaRepository Repository { get; set; }

        /// <summary>
        /// Used only to allow directory creation and to create the city directory before copying.
        /// </summary>
        public IFOGFileSystem FileSytem { get; set; }

        /// <summary>
        /// Performs the actual copy and must be set before DownloadProject runs.
        /// </summary>
        public CalveNiaDataCopier ProjectDataCopier { get; set; }


        /**
         *  Download ServerProject to Client as local working copy
         *  Parameter: CalveNia (which is a ServerProject) 
         *  
         *  1. Clone structure on local drive
         *  2. update file paths
         *  3. update mds metadata
         **/
        public ICalveNia DownloadProject(ICalveNia project)
        {
            if (project == null)
            {
                return null;
            }

            string newCityPath = this.Repository.ServerRepository.GetLocalPathFromServerProject(project);
            if (newCityPath == null)
            {
                return null;
            }

            // A project already registered at the local path is not downloaded again, and the
            // method returns null.
            ICalveNia localProject = Repository.GetProject(newCityPath);
            if (localProject == null)
            {
                // The metadata must implement ICalveNiaWorkspaceLocation; otherwise the cast
                // throws InvalidCastException.
                string modelCatalogue = ((ICalveNiaWorkspaceLocation) project.Metadata).ModelCatalogue;
                string cityCatalogue = ((ICalveNiaWorkspaceLocation)project.Metadata).CityCatalogue;
                // The target folder is the directory containing the local path. For W\V\U\T\S\f it
                // is W\V\U\T\S, its third ancestor W\V must exist, and the city directory is
                // created in W, its fourth ancestor.
                DirectoryInfo modelCatDirInfo = new DirectoryInfo(Path.GetDirectoryName(newCityPath));
                // Accept Directory Creation when downloading project
                FileSytem.AcceptDirectoryCreation();
                if (modelCatDirInfo.Parent == null || modelCatDirInfo.Parent.Parent == null ||
                    modelCatDirInfo.Parent.Parent.Parent == null)
                {
                    // this is user caused and should not crash the app
                    throw new Exception(
                        string.Format(Resources.INVALID_PROJECT_LOCATION_ON_NEW_COMPUTER_TEMPLATE,
                                      modelCatDirInfo.FullName));
                }
                FileSytem.CreateCityDirectory(modelCatDirInfo.Parent.Parent.Parent.Parent.FullName, cityCatalogue);
                // Copy clears any existing folder at that location and runs with makeNew false, so
                // the diary comes along. It returns the renamed .mxd path or null, and that result
                // replaces newCityPath as the key for loading.
                newCityPath = ProjectDataCopier.Copy(Resources.DOWNLOADING, project, modelCatDirInfo, cityCatalogue, modelCatalogue, false);

                // Load project after copy process by mxdPath
                try
                {
                    Repository.LoadProject(newCityPath);
                    localProject = Repository.GetProject(newCityPath);
                }
                catch (Exception)
                {
                    throw new CalveNiaManagementWarningException(
                        Resources.ERROR_CANT_DOWNLOAD_PROJECT); 

                }


                if (localProject != null)
                {
                    // local project again, but it's a working copy : set metadata
                    // update project ID, clear recent info because we haven't committed this project yet
                    if(!localProject.Metadata.Update(this.Repository.IsWorkspace, false))
                    {
                        throw new CalveNiaManagementWarningException(
                        Resources.ERROR_CANT_DOWNLOAD_PROJECT);
                    }

                    // The server project is marked Copy and the local one Master, and both receive
                    // one shared timestamp string.
                    project.Metadata.SetValue("Version", "Copy");
                    localProject.Metadata.SetValue("Version", "Master");

                    string lastDownload = this.Repository.ConfigurationManager.RepositoryDescription.GetTimeString();
                    localProject.Metadata.SetValue("Last Download", lastDownload);
                    project.Metadata.SetValue("Last Download", lastDownload);

                    try
                    {
                        // Local metadata is saved first. If that save throws, the server project's
                        // changes are not saved.
                        localProject.Metadata.SaveLastModifiedNow(false);
                        project.Metadata.SaveLastModifiedNow(false);
                    }
                    catch (Exception)
                    {
                        throw new CalveNiaManagementWarningException(
                            Resources.ERROR_CANT_DOWNLOAD_PROJECT);
                    }

                    return localProject;

                }
            }
            return null;
        }




    }
}
