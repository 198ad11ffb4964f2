/*
 * Builds a project folder from another project or from a template, then rewrites the copy's
 * metadata. The public entry points follow mostly the same sequence: prepare the target directory,
 * create its model database folder, copy the model database with FogFileCopierProcess, copy the
 * top-level project files, rename the copied .mxd after the target folder, and write default
 * metadata through SetDefaultMetadataValues. Copy also copies plugin subdirectories through
 * CopyPluginContents. A copier result of -3 deletes the partly built project folder, -2 stops
 * without cleanup, and only -1 lets the later steps run. Failures are passed to FOGException and
 * end with null, or with a plain return in RestoreProject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    internal class CalveNiaDataCopier
    {
        /// <summary>
        /// Supplies the configuration manager and the IsWorkspace flag that every copy uses. It
        /// must be set before any public method runs; otherwise the first access throws inside the
        /// outer try and the call ends as a failure.
        /// </summary>
        public CalveNiaRepository Repository { get; set; }

        /// <summary>
        /// Copies sourceProject into newProjectDir and returns the path of the renamed .mxd in the
        /// new folder, or null on any failure or cancellation. makeNew leaves the source diary file
        /// behind and makes SetDefaultMetadataValues give the copy a fresh identity. cityDirName
        /// and modelCatalogDirName reach the metadata only when the repository is a workspace.
        /// </summary>
        public string Copy(string actionName, ICalveNia sourceProject, DirectoryInfo newProjectDir, string cityDirName, string modelCatalogDirName, bool makeNew)
        {
            try
            {
                IFogConfigurationManager configurationManager = Repository.ConfigurationManager;
                DirectoryInfo oldProjectDir = new DirectoryInfo(sourceProject.ProjectPath);
                DirectoryInfo parentDirForNewProject = newProjectDir.Parent;

                #region Create New Project Directory
                // An existing target is cleared first. If DeleteDirectoryOrContent rethrows, the
                // outer catch reports ERROR_COPYING_PROJECT_FILES and null is returned.
                if (newProjectDir.Exists)
                {
                    DeleteDirectoryOrContent(newProjectDir);
                }
                try
                {
                    if (!newProjectDir.Exists)
                    {
                        // CreateSubdirectory returns a new DirectoryInfo, so from here on
                        // newProjectDir refers to the created folder.
                        newProjectDir = parentDirForNewProject.CreateSubdirectory(newProjectDir.Name);
                    }
                    
                }
                catch (Exception e)
                {
                    new FOGException(
                        string.Format(Resources.UNABLE_TO_CREATE_FOLDER,newProjectDir.FullName),e, true);
                    return null;
                }
                #endregion

                #region Create New Project Geodatabase Folder
                // The folder takes its name from the source project's GdbModelFolderName and sits
                // directly under the new project folder. Null means creation failed and has
                // already been passed to FOGException.
                DirectoryInfo newModelDatabase = GetOrCreateNewProjectGeodatabaseFolder(sourceProject, newProjectDir.FullName);
                if (newModelDatabase == null)
                {
                    return null;
                }
                #endregion

                #region Copy ModelFiles
                // Copies the contents of the source model database folder into the new one. The
                // process is started with actionName followed by the MODEL_FILES resource text as
                // its label.
                FogFileCopierProcess modelFilesCopyProcess = new FogFileCopierProcess(configurationManager, new DirectoryInfo(CalveNiaFileStructureHelper.GetModelDatabasePath(sourceProject)), newModelDatabase);
                int modelCopyResult = modelFilesCopyProcess.StartProcess(actionName + " " + Resources.MODEL_FILES);

                // Canceled by user
                if (modelCopyResult == -3)
                {
                    // A user cancel rolls back by deleting the whole new project folder
                    // recursively. If that deletion fails, only the rollback error is reported,
                    // and null is returned either way.
                    try
                    {
                        newProjectDir.Delete(true);
                    }
                    catch (Exception e)
                    {
                        new FOGException(Resources.REPOSITORY_CANT_ROLLBACK_OPERATION,e, true);
                    }
                    return null;
                }
                // Canceled by exception 
                if (modelCopyResult == -2)
                {
                    // The partly filled project folder is left on disk and only null is returned.
                    return null;
                }
                #endregion

                #region Copy Project Files
                // Only files directly in the source project folder are listed, because GetFiles is
                // not recursive. Subfolders are covered by the model database copy and by
                // CopyPluginContents.
                List<FileInfo> projectFileInfos = new List<FileInfo>();
                if (!makeNew)
                {
                    // not supress diary files
                    projectFileInfos.AddRange(oldProjectDir.GetFiles());
                }
                else
                {
                    // surpress diary files
                    string diaryFilePath = CalveNiaFileStructureHelper.GetDiaryFileLocation(sourceProject);
                    // The diary is excluded by an exact string comparison of full paths, so the
                    // helper's path must match FileInfo.FullName character for character,
                    // including case and separators.
                    projectFileInfos.AddRange(oldProjectDir.GetFiles().Where(file => file.FullName != diaryFilePath));
                }
                FogFileCopierProcess projectFilesCopyProcess;
                projectFilesCopyProcess = new FogFileCopierProcess(configurationManager, projectFileInfos, null, newProjectDir);
                // Only -1 continues. A result of -2, -3 or any other value skips the block and the
                // method ends with null, without the folder deletion done for a cancelled model
                // copy.
                if (projectFilesCopyProcess.StartProcess(actionName + " " + Resources.PROJECT_FILES) == -1)
                {
                    // Copy mxd
                    ICalveNiaMetadata metadata;
                    try
                    {
                        // Metadata is read from the files just copied into the new folder. If it
                        // cannot be built, null is returned with no further message.
                        metadata = new CalveNiaMetadata(newProjectDir.FullName, configurationManager);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    // The target .mxd is named after the new folder through ChangeExtension, which
                    // replaces everything after the last dot. Folder 'Area' gives 'Area.mxd', and
                    // folder 'Area.North' also gives 'Area.mxd'.
                    string newMxdPath = Path.Combine(newProjectDir.FullName, Path.ChangeExtension(newProjectDir.Name,".mxd"));
                    // The source .mxd was copied into the new folder under its own file name, so
                    // this path points into the new folder, not the source one.
                    string oldMxdPath = Path.Combine(newProjectDir.FullName, Path.GetFileName(sourceProject.MxdFilePath));
                    FileInfo oldMxdFile = new FileInfo(oldMxdPath);
                    try
                    {
                        // Example: source 'Bridge.mxd' and new folder 'Bridge2' copy
                        // new\Bridge.mxd to new\Bridge2.mxd and then delete the former. Equal
                        // paths (ordinal comparison) skip the rename. CopyTo does not overwrite,
                        // so an existing target .mxd throws and the copy ends with null.
                        if (oldMxdFile.Exists && oldMxdFile.FullName != newMxdPath)
                        {
                            oldMxdFile.CopyTo(newMxdPath);
                            oldMxdFile.Delete();
                        }
                    }
                    catch (Exception e)
                    {
                        new FOGException(string.Format(Resources.CANT_COPY_FILE + Environment.NewLine + "'{0}' -> '{1}'", oldMxdFile.FullName, newMxdPath), e, true);
                        return null;
                    }

                    string cityDataCatName = string.Empty;
                    string modelDataCatName = string.Empty;
                    // Outside a workspace both catalogue values stay empty, and empty strings are
                    // written to the metadata.
                    if (this.Repository.IsWorkspace)
                    {
                        cityDataCatName = cityDirName;
                        modelDataCatName = modelCatalogDirName;
                    }

                    // Plugin subfolders are copied after the .mxd rename. A false result turns the
                    // whole copy into null, and that includes a configuration manager without
                    // plugin factories.
                    if (!this.CopyPluginContents(sourceProject, newProjectDir, actionName))
                    {
                        return null;
                    }
                    // The .mxd path is returned only after the metadata has been written and
                    // saved; a failed write falls through to null.
                    if (SetDefaultMetadataValues(metadata, newProjectDir.Name, modelDataCatName, cityDataCatName, newMxdPath, makeNew))
                    {
                        return newMxdPath;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                new FOGException(Resources.ERROR_COPYING_PROJECT_FILES,ex, true);
            }
            return null;
        }

        /// <summary>
        /// Copies all subirectories of the source project dir and all contents of those
        /// subdirectories to the new project dir.  The contents of subdirectories to the source
        /// project dir are determined by querying the plugin factories in the configuration manager.
        /// </summary>
        /// <param name="sourceProject">source project</param>
        /// <param name="destinationDirectory">destination project dir</param>
        /// <param name="actionNameProject">the name used for the copy process, either "Exporting"
        /// or "Copying"</param>
        /// <returns>true unless an error occured</returns>
        private bool CopyPluginContents(ICalveNia sourceProject,
                                        DirectoryInfo destinationDirectory,
                                        string actionNameProject)
        {
            // Check to see if the configuration manager has a plugins factory
            IFogPluginFactoriesProvider provider = this.Repository.ConfigurationManager as IFogPluginFactoriesProvider;
            DirectoryInfo sourceDirectory = new DirectoryInfo(sourceProject.ProjectPath);
            // Without a plugin factory provider the method returns false, so Copy cannot succeed
            // with such a configuration manager.
            if (provider == null || provider.PluginFactories == null)
            {
                return false;
            }

            // The plugins factory will tell us which plugins are part of the current
            // configuration.  For those currrently registered plugins, we need to
            // make sure to copy them to the designated project directory
            List<string> pluginNamesToCopy = provider.PluginFactories.GetPluginSubdirectoryNames(destinationDirectory);

            // An empty name list copies nothing and returns true. The names come from querying the
            // factories with the destination folder, while the content is read from the same-named
            // subfolder of the source project.
            foreach (string pluginNameToCopy in pluginNamesToCopy)
            {
                string newProjectPluginSubdirPath = Path.Combine(destinationDirectory.FullName,pluginNameToCopy);
                // A subfolder already present in the destination counts as an error. A plugin name
                // therefore must not collide with anything the earlier steps created, such as the
                // model database folder.
                if (Directory.Exists(newProjectPluginSubdirPath))
                {
                    new FOGException("Error during copying plugin content: Directory " + newProjectPluginSubdirPath + " already exists");
                    return false;
                }

                DirectoryInfo newProjectPluginSubdir = destinationDirectory.CreateSubdirectory(pluginNameToCopy);
                FogFileCopierProcess modelFilesCopyProcess = new FogFileCopierProcess(Repository.ConfigurationManager,
                                                                                      new DirectoryInfo(Path.Combine(sourceDirectory.FullName, pluginNameToCopy)),
                                                                                      newProjectPluginSubdir);
                string actionName = actionNameProject + " " + pluginNameToCopy;

                // Results are handled as in Copy, except that a user cancel deletes the entire
                // destination project folder, not just this plugin's subfolder.
                int modelCopyResult = modelFilesCopyProcess.StartProcess(actionName + " " + Resources.MODEL_FILES);
                // Canceled by user
                if (modelCopyResult == -3)
                {
                    try
                    {
                        destinationDirectory.Delete(true);
                    }
                    catch (Exception e)
                    {
                        new FOGException(Resources.REPOSITORY_CANT_ROLLBACK_OPERATION, e, true);
                    }
                    return false;
                }
                // Canceled by exception 
                if (modelCopyResult == -2)
                {
                    // The loop stops at the first failing plugin, and the plugins after it are not
                    // copied.
                    return false;
                }
            }

            // No problems were encountered if we've gotten this far.
            return true;
        }

        /// <summary>
        /// Deletes a folder recursively and tolerates a failed delete when the folder is gone
        /// afterwards or has no files at its top level, for example when the remaining files are
        /// only inside subfolders. In every other case the original exception is rethrown to the
        /// caller.
        /// </summary>
        private void DeleteDirectoryOrContent(DirectoryInfo directory)
        {
            try
            {
                if (directory.Exists)
                {
                    directory.Delete(true);
                }
            }
            catch (Exception)
            {
                // Cant't remove directory as a whole. lookup why:
                if (directory.Exists && directory.GetFiles().Length > 0)
                {
                    // A bare throw keeps the original exception and its stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Makes sure the model database folder at the path the helper derives for the project
        /// itself exists, and returns it. On failure the path goes into the UNABLE_TO_CREATE_FOLDER
        /// message, and it is empty if the helper threw; null is returned.
        /// </summary>
        private DirectoryInfo GetOrCreateProjectGeodatabaseFolder(ICalveNia project)
        {
            string geodatabasePath = string.Empty;
            try
            {
                geodatabasePath = CalveNiaFileStructureHelper.GetModelDatabasePath(project);
                FileSystemContext.Default.CreateDirectoryIfNecessary(geodatabasePath);
                return new DirectoryInfo(geodatabasePath);
            }
            catch (Exception ex)
            {
                new FOGException(string.Format(Resources.UNABLE_TO_CREATE_FOLDER, geodatabasePath), ex, true);
                return null;
            }
        }

        /// <summary>
        /// Unlike the method above, builds the path under targetDirectoryPath from the source
        /// project's GdbModelFolderName, so the copy's folder has the same name as the source's.
        /// CreateDirectoryIfNecessary is called whether or not the folder exists, and any failure
        /// yields null.
        /// </summary>
        private DirectoryInfo GetOrCreateNewProjectGeodatabaseFolder(ICalveNia sourceProject, string targetDirectoryPath)
        {
            string geodatabasePath = string.Empty;
            try
            {
                // Create geodatabase
                geodatabasePath = Path.Combine(targetDirectoryPath, sourceProject.ConfigurationManager.RepositoryDescription.GdbModelFolderName);
                FileSystemContext.Default.CreateDirectoryIfNecessary(geodatabasePath);
                return new DirectoryInfo(geodatabasePath);
            }
            catch (Exception ex)
            {
                new FOGException(string.Format(Resources.UNABLE_TO_CREATE_FOLDER, geodatabasePath), ex, true);
                return null;
            }
        }

        /// <summary>
        /// Repeats Copy's steps but does not clear an existing target first, always copies every
        /// top-level file including the diary, does not copy plugin subfolders, and writes metadata
        /// as for a non-new project. It ends early with a plain return wherever Copy returns null.
        /// </summary>
        public void RestoreProject(string actionName, ICalveNia sourceProject, DirectoryInfo newProjectDir, string cityDirName, string modelCatalogDirName)
        {
            try
            {
                IFogConfigurationManager configurationManager = Repository.ConfigurationManager;
                DirectoryInfo oldProjectDir = new DirectoryInfo(sourceProject.ProjectPath);
                DirectoryInfo parentDirForNewProject = newProjectDir.Parent;

                #region Create New Project Directory
                // An existing folder is kept, and the files already in it are not removed here.
                if (!newProjectDir.Exists)
                {
                    try
                    {
                        newProjectDir = parentDirForNewProject.CreateSubdirectory(newProjectDir.Name);
                    }
                    catch (Exception e)
                    {
                        new FOGException(
                            string.Format(Resources.UNABLE_TO_CREATE_FOLDER, newProjectDir.FullName), e, true);
                        return;
                    }
                }
                #endregion

                #region Create New Project Geodatabase Folder
                // The model database folder is created under newProjectDir, with the folder name
                // taken from the source project's repository description.
                DirectoryInfo newModelDatabase = GetOrCreateNewProjectGeodatabaseFolder(sourceProject, newProjectDir.FullName);
                if (newModelDatabase == null)
                {
                    return;
                }
                #endregion

                #region Copy ModelFiles
                FogFileCopierProcess modelFilesCopyProcess = new FogFileCopierProcess(configurationManager, new DirectoryInfo(CalveNiaFileStructureHelper.GetModelDatabasePath(sourceProject)), newModelDatabase);
                int modelCopyResult = modelFilesCopyProcess.StartProcess(actionName + " " + Resources.MODEL_FILES);

                // Canceled by user
                if (modelCopyResult == -3)
                {
                    // A user cancel deletes the target folder, which in a restore can include
                    // files that were there before the call.
                    try
                    {
                        newProjectDir.Delete(true);
                    }
                    catch (Exception e)
                    {
                        new FOGException(Resources.REPOSITORY_CANT_ROLLBACK_OPERATION, e, true);
                    }
                    return;
                }
                // Canceled by exception 
                if (modelCopyResult == -2)
                {
                    return;
                }
                #endregion

                #region Copy Project Files
                List<FileInfo> projectFileInfos = new List<FileInfo>();
                // not supress diary files
                projectFileInfos.AddRange(oldProjectDir.GetFiles());

                FogFileCopierProcess projectFilesCopyProcess;
                projectFilesCopyProcess = new FogFileCopierProcess(configurationManager, projectFileInfos, null, newProjectDir);
                if (projectFilesCopyProcess.StartProcess(actionName + " " + Resources.PROJECT_FILES) == -1)
                {
                    // Copy mxd
                    ICalveNiaMetadata metadata;
                    try
                    {
                        metadata = new CalveNiaMetadata(newProjectDir.FullName, configurationManager);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // The same renaming rule as in Copy applies: ChangeExtension on the folder
                    // name gives the new .mxd name.
                    string newMxdPath = Path.Combine(newProjectDir.FullName, Path.ChangeExtension(newProjectDir.Name, ".mxd"));
                    string oldMxdPath = Path.Combine(newProjectDir.FullName, Path.GetFileName(sourceProject.MxdFilePath));
                    FileInfo oldMxdFile = new FileInfo(oldMxdPath);
                    try
                    {
                        if (oldMxdFile.Exists && oldMxdFile.FullName != newMxdPath)
                        {
                            oldMxdFile.CopyTo(newMxdPath);
                            oldMxdFile.Delete();
                        }
                    }
                    catch (Exception e)
                    {
                        new FOGException(string.Format(Resources.CANT_COPY_FILE + Environment.NewLine + "'{0}' -> '{1}'", oldMxdFile.FullName, newMxdPath), e, true);
                        return;
                    }

                    string cityDataCatName = string.Empty;
                    string modelDataCatName = string.Empty;
                    if (this.Repository.IsWorkspace)
                    {
                        cityDataCatName = cityDirName;
                        modelDataCatName = modelCatalogDirName;
                    }

                    // makeNew is false here, so Version, Last Upload, Last Download and Project ID
                    // are not overwritten. Both outcomes end the method.
                    if (SetDefaultMetadataValues(metadata, newProjectDir.Name, modelDataCatName, cityDataCatName, newMxdPath, false))
                    {
                        return;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                new FOGException(Resources.ERROR_COPYING_PROJECT_FILES, ex, true);
            }
        }

        // Copies or reverts a project from template
        public string CopyFromTemplate(string action, DirectoryInfo sourceProjectDir, CalveNiaRepositoryName projectName,
                                           bool makeNew, bool templateModeCopy)
        {
            // Returns the .mxd path in projectName.NewProjectDir, or null on failure. The contents
            // of sourceProjectDir become the new model database, its parent supplies the .mxd and
            // metadata files, and the folder three levels above it names the .mxd. For X\A\B\C\D,
            // the parent is X\A\B\C and the .mxd is X\A\B\C\A.mxd.
            try
            {
                var configurationManager = Repository.ConfigurationManager;

                #region Create New Project Directory
                DirectoryInfo newProjectDir = projectName.NewProjectDir;
                // A missing root is created. An existing one is deleted recursively and then
                // recreated, so nothing from an earlier project at that path survives.
                if (!newProjectDir.Exists)
                {
                    try
                    {
                        FileSystemContext.Default.CreateDirectoryIfNecessary(newProjectDir.FullName);
                        // Refresh makes the DirectoryInfo read the disk again, because it caches
                        // Exists and attributes from an earlier check.
                        newProjectDir.Refresh(); // root might be created from template
                    }
                    catch (Exception e)
                    {
                        new FOGException(
                            string.Format(Resources.UNABLE_TO_CREATE_FOLDER, newProjectDir.FullName), e, true);
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        FileSystemContext.Default.DeleteDirectory(newProjectDir.FullName, true);
                        // always create a root directory, because it might not be part of a project template
                        FileSystemContext.Default.CreateDirectoryIfNecessary(newProjectDir.FullName);
                        newProjectDir.Refresh(); // root might be created from template
                    }
                    catch (Exception e)
                    {
                        new FOGException(
                            string.Format(Resources.UNABLE_TO_CREATE_FOLDER, newProjectDir.FullName), e, true);
                        return null;
                    }
                }
                #endregion

                #region Create New Project Geodatabase Folder
                DirectoryInfo newModelDatabase = null;
                try
                {
                    // The model database path is derived from the new project name and the
                    // configuration manager, not from the template, and the folder is created only
                    // when missing.
                    newModelDatabase = new DirectoryInfo(CalveNiaFileStructureHelper.GetModelDatabasePath(projectName, configurationManager));
                    if (!newModelDatabase.Exists)
                    {
                        FileSystemContext.Default.CreateDirectoryIfNecessary(newModelDatabase.FullName);
                        newModelDatabase.Refresh(); // maybe geodatabase was created from template
                    }
                }
                catch (Exception e)
                {
                    new FOGException(
                        string.Format(
                            Resources.UNABLE_TO_CREATE_FOLDER,
                            newModelDatabase.FullName), e, true);
                    return null;
                }
                #endregion

                #region Copy ModelFiles
                // All of the template folder's content goes into the new model database.
                FogFileCopierProcess modelFilesCopyProcess = new FogFileCopierProcess(configurationManager,
                    new DirectoryInfo(sourceProjectDir.FullName),
                    newModelDatabase);

                int modelCopyResult = modelFilesCopyProcess.StartProcess(action + " " + Resources.MODEL_FILES);
                // Canceled by user
                if (modelCopyResult == -3)
                {
                    try
                    {
                        // A user cancel removes the entire new project root, including the root
                        // that was just recreated.
                        FileSystemContext.Default.DeleteDirectory(projectName.NewProjectDir.FullName, true);
                    }
                    catch (Exception e)
                    {
                        new FOGException(Resources.REPOSITORY_CANT_ROLLBACK_OPERATION, e, true);
                    }
                    return null;
                }
                // Canceled by exception 
                if (modelCopyResult == -2)
                {
                    return null;
                }
                #endregion

                #region Copy Project Files
                // this are the files outside the project root of the template model
                // they will be copied into the new project root
                List<FileInfo> projectFileInfos = new List<FileInfo>();

                // sourceProjectDir needs three ancestors. With fewer, a null Parent makes this
                // line throw and the outer catch returns null.
                string modelMxdPath = Path.Combine(sourceProjectDir.Parent.FullName,
                                                   sourceProjectDir.Parent.Parent.Parent.Name + ".mxd");
                string modelMetadataPath = CalveNiaFileStructureHelper.GetMetadataFileLocation(sourceProjectDir.Parent.FullName, configurationManager);
                // Both files are added without an existence check, unlike the diary below, so
                // FogFileCopierProcess deals with a missing one.
                projectFileInfos.Add(new FileInfo(modelMxdPath));
                projectFileInfos.Add(new FileInfo(modelMetadataPath));

                // The diary is copied only when not making a new project, and only if it exists. A
                // failure to inspect it is reported with the flag false, and the copy continues
                // without it.
                if (!makeNew)
                {
                    // also copy Diary.txt
                    string projectDiaryPath = Path.Combine(sourceProjectDir.Parent.FullName, configurationManager.RepositoryDescription.DiaryTxtFilename);
                    try
                    {
                        FileInfo diaryDbFileInfo = new FileInfo(projectDiaryPath);
                        if (diaryDbFileInfo.Exists)
                        {
                            projectFileInfos.Add(diaryDbFileInfo);
                        }
                    }
                    catch (Exception e)
                    {
                        new FOGException(Resources.CANT_OBTAIN_DIARY_FILE, e, false);
                    }
                }

                FogFileCopierProcess projectFilesCopyProcess;
                projectFilesCopyProcess = new FogFileCopierProcess(configurationManager, projectFileInfos, null,
                                                                   projectName.NewProjectDir);
                if (projectFilesCopyProcess.StartProcess(action + " " + Resources.PROJECT_FILES) == -1)
                {
                    #region Copy mxd
                    ICalveNiaMetadata metadata;
                    try
                    {
                        // Metadata is opened in both modes, so even a template-mode copy returns
                        // null when the copied metadata cannot be read.
                        metadata = new CalveNiaMetadata(projectName.NewProjectDir.FullName, configurationManager);
                    }
                    catch (Exception)
                    {
                        // this metadata does not exist, return null
                        return null;
                    }

                    // Outside template mode, the template .mxd is renamed to the new folder's name
                    // using Name + ".mxd" rather than ChangeExtension, so folder 'Area.North'
                    // gives 'Area.North.mxd'. In template mode the file keeps the template's name
                    // and no metadata is written.
                    if (!templateModeCopy)
                    {
                        modelMxdPath = Path.Combine(projectName.NewProjectDir.FullName,
                                                         projectName.NewProjectDir.Name + ".mxd");
                        FileInfo modelMxdFileInfo;
                        try
                        {
                            string oldMxdPath = Path.Combine(projectName.NewProjectDir.FullName,
                                                         sourceProjectDir.Parent.Parent.Parent.Name + ".mxd");
                            // The FileInfo constructor can throw for a malformed or overlong path,
                            // and that is the case this catch handles.
                            modelMxdFileInfo = new FileInfo(oldMxdPath);
                        }
                        catch (Exception e)
                        {
                            new FOGException(
                                Resources.COULD_NOT_READ_FILE + " '" + projectName.NewProjectDir.FullName + "\\" +
                                sourceProjectDir.Name + ".mxd'", e, true);
                            return null;
                        }
                        try
                        {
                            // The comparison is ordinal. Equal paths mean the new folder already
                            // has the template's name, so nothing is moved.
                            if (modelMxdFileInfo.FullName != modelMxdPath)
                            {
                                FileSystemContext.Default.CopyFile(modelMxdFileInfo.FullName, modelMxdPath);
                                FileSystemContext.Default.DeleteFile(modelMxdFileInfo.FullName);
                            }
                        }
                        catch (Exception e)
                        {
                            new FOGException(Resources.CANT_COPY_FILE + 
                                " '"+modelMxdFileInfo.FullName+"' \nto file '"+modelMxdPath+"'", e, true);
                            return null;
                        }

                        string cityDataCatName = string.Empty;
                        string modelDataCatName = string.Empty;
                        if (this.Repository.IsWorkspace)
                        {
                            cityDataCatName = projectName.CityDirName;
                            modelDataCatName = projectName.ModelCatalogueDirName;
                        }

                        // Unlike Copy, a failed metadata write returns null directly; success
                        // falls through to return the renamed path.
                        if (!SetDefaultMetadataValues(metadata, projectName.NewProjectDir.Name, modelDataCatName, cityDataCatName, modelMxdPath, makeNew))
                        {
                            return null;
                        }
                    }
                    else
                    {
                        modelMxdPath = Path.Combine(projectName.NewProjectDir.FullName,
                                                         sourceProjectDir.Parent.Parent.Parent.Name + ".mxd");
                    }

                    #endregion
                    return modelMxdPath;
                }
                #endregion
            }
            catch (Exception ex)
            {
                new FOGException(Resources.ERROR_COPYING_PROJECT_FILES, ex, true);
            }
            return null;

        }

        /// <summary>
        /// Writes five keys in every case. For a new project it writes four more: Version set to
        /// Master, upload and download times cleared, and a new GUID in its 36-character hyphenated
        /// form as Project ID. SaveLastModifiedNow also receives makeNew, and any exception from a
        /// write or from the save gives false.
        /// </summary>
        private bool SetDefaultMetadataValues(ICalveNiaMetadata metadata, string projectName, string modelCatalogue,
                                              string cityCatalogue, string mxdFilePath, bool makeNew)
        {
            try
            {
                var configurationManager = Repository.ConfigurationManager;

                metadata.SetValue("Last User", configurationManager.CurrentUser.UserName);
                metadata.SetValue("Model (Folder) Name", projectName);
                metadata.SetValue("City Catalogue", cityCatalogue);
                metadata.SetValue("Model Catalogue", modelCatalogue);
                metadata.SetValue("Model Path", mxdFilePath);
                if (makeNew)
                {
                    metadata.SetValue("Version", "Master");
                    metadata.SetValue("Last Upload", string.Empty);
                    metadata.SetValue("Last Download", string.Empty);
                    metadata.SetValue("Project ID", Guid.NewGuid().ToString());

                }
                metadata.SaveLastModifiedNow(makeNew);
                return true;
            }
            catch (Exception ex)
            {
                new FOGException(Resources.ERROR_SETTING_DEFAULT_METADATA ,ex, true);
            }
            return false;            
        }

    }
}
