/*
 * Loads a workspace folder of projects into the repository and tracks which folders are in use.
 * LoadWorkspace checks the external, server and workspace folders from the logon settings,
 * unloading the current workspace first when the folder changes or projects are already loaded. It
 * then collects .mxd files from city folders, model catalogue folders and their project subfolders
 * and passes them to a loader, and drops recent projects the repository no longer holds.
 * UnLoadWorkspace clears every folder and mode flag and forces garbage collection. Listeners hear
 * of changes through ProjectListIsInvalidated and IsWorkspaceChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement
{
	internal class CalveNiaRepositoryWorkspace
	{
		public ICalveNiaRepository ProjectRepository { get; set; }

	    

		public IFOGFileSystem FileSystem { get; set; }

	    public FOG.Common.ApplicationContext Context { get; set; }

        
        /// <summary>
        /// Read from the repository on each access, so it follows whichever repository is assigned;
        /// a null ProjectRepository makes every use throw.
        /// </summary>
        private IFogConfigurationManager ConfigurationManager
        {
            get
            {
                return ProjectRepository.ConfigurationManager;
            }
        }
	    /// <summary>
	    /// Backing field for IsWorkspace, so that the setter can raise IsWorkspaceChanged.
	    /// </summary>
	    private bool m_isWorkspace;

    public event EventHandler ProjectListIsInvalidated;

    private void OnProjectListIsInvalidated()
    {
        // The delegate is copied to a local first, so a handler removed between the null check and
        // the call cannot leave a null to invoke.
        EventHandler handler = ProjectListIsInvalidated;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

	    public event EventHandler IsWorkspaceChanged;

	    protected virtual void OnIsWorkspaceChanged()
	    {
	        EventHandler handler = IsWorkspaceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
	    }

        #region public

        public DirectoryInfo WorkspaceDir { get; private set; }

	    public DirectoryInfo ExternalDir { get; private set; }

	    public DirectoryInfo ServerDir { get; private set; }

	    public bool MultiUserMode { get; private set; }

	    public bool IsWorkspace
	    {
            get
            {
                return m_isWorkspace;
            }
            // Raises IsWorkspaceChanged on every assignment, even when the value does not change,
            // so one load that unloads first raises it three times: true, false, true.
            private set
            {
                m_isWorkspace = value;
                OnIsWorkspaceChanged();
            }
	    }
        
        /// <summary>
        /// Returns false if a configured folder cannot be found, the old workspace cannot be
        /// unloaded, no workspace path is given, or scanning throws. Returns true on success and
        /// also, without rescanning, when the same folder is already loaded. IsWorkspace is set to
        /// true before any check and is not reset by the early false returns.
        /// </summary>
        public bool LoadWorkspace(FogLogonUserSettingsAdapter logonSessionSettings)
        {
            IsWorkspace = true;
            MultiUserMode = !logonSessionSettings.IsSingleUserSession;
            // The wait cursor is set here and set again for each file found, because the loops and
            // the loader can run for a long time.
            Cursor.Current = Cursors.WaitCursor;

            // With an empty external path, ExternalDir keeps whatever value it already had.
            if (!string.IsNullOrEmpty(logonSessionSettings.ExternalPath))
            {
                ExternalDir = CreateAndVerifyDirectoryInfo(logonSessionSettings.ExternalPath, 
                    Resources.CANT_LOCATE_EXTERNAL_FOLDER_TEMPLATE,
                    Resources.REPOSITORY_MISSING_EXTERNAL_FOLDER);

                if (ExternalDir == null) { return false; }
            }

            // A single-user session always clears ServerDir, but a multi-user session with an
            // empty server path keeps the previous value.
            if (!logonSessionSettings.IsSingleUserSession)
            {
                if (!string.IsNullOrEmpty(logonSessionSettings.ServerPath))
                {
                    ServerDir = CreateAndVerifyDirectoryInfo(logonSessionSettings.ServerPath,
                        Resources.CANT_LOCATE_SERVER_FOLDER_TEMPLATE,
                        Resources.REPOSITORY_MISSING_SERVER_FOLDER);

                    if (ServerDir == null) { return false; }
                }
            }
            else
            {
                ServerDir = null;
            }

            if (!string.IsNullOrEmpty(logonSessionSettings.MyPcPath))
            {
                // Switching to a different folder unloads the current one first. UnLoadWorkspace
                // clears the mode flags and the folders, so the ones checked above are set back.
                DirectoryInfo verifiedExternalDir = string.IsNullOrEmpty(logonSessionSettings.ExternalPath) ? null : ExternalDir;
                // An empty setting gives null here, so after an unload no folder from an earlier
                // session is restored.
                DirectoryInfo verifiedServerDir = string.IsNullOrEmpty(logonSessionSettings.ServerPath) ? null : ServerDir;
                if (WorkspaceDir != null)
                {
                    // This is an exact, case-sensitive string comparison against FullName, so the
                    // same folder written another way, for example as a relative path, counts as a
                    // different folder and causes a full unload and reload.
                    if (WorkspaceDir.FullName != logonSessionSettings.MyPcPath)
                    {
                        if (!UnLoadWorkspace()) return false;

                        IsWorkspace = true;
                        MultiUserMode = !logonSessionSettings.IsSingleUserSession;
                        ExternalDir = verifiedExternalDir;
                        ServerDir = verifiedServerDir;
                    }
                    else return true;
                }
                else if (ProjectRepository.ProjectsCount != 0)
                {
                    // Projects already in the repository without a workspace folder are also
                    // unloaded before the new folder is read.
                    if (!UnLoadWorkspace()) return false;

                    IsWorkspace = true;
                    MultiUserMode = !logonSessionSettings.IsSingleUserSession; 
                    ExternalDir = verifiedExternalDir;
                    ServerDir = verifiedServerDir;
                }

                // The workspace folder is checked only after any unload, so a failure here leaves
                // the repository empty and WorkspaceDir null.
                WorkspaceDir = CreateAndVerifyDirectoryInfo(logonSessionSettings.MyPcPath, 
                    Resources.CANT_LOCATE_WORKSPACE_FOLDER_TEMPLATE,
                    Resources.REPOSITORY_WORKSPACE_FOLDER_DOES_NOT_EXIST);
                if (WorkspaceDir == null) return false;
            }
            else
            {
                new FOGException(Resources.REPOSITORY_MISSING_WORKSPACE_FOLDER);
                // With no workspace path configured the load stops here, and nothing already in
                // the repository is scanned or unloaded.
                WorkspaceDir = null;
                return false;
            }

            // Retrieve all mxd's and load them.
            try
            {
                DirectoryInfo[] cityDirs = FileSystem.GetAllCityFolders(WorkspaceDir.FullName);
                
                if (cityDirs != null)
                {
                    // Raised only when the city scan returns a non-null array, and before any
                    // files are loaded.
                    OnProjectListIsInvalidated();

                    var fileNames = new List<string>();

                    // WorkspaceFolder > CityFolders > FolderW000, FolderS000, F02000, ... die nur eine mxd - [Dateiname]_[Folder].mxd
                    foreach (DirectoryInfo cityDir in cityDirs)
                    {
                        DirectoryInfo[] modelCatFolders = FileSystem.GetAllModelCatalogueFolders(cityDir);
                       
                        if (modelCatFolders != null)
                        {
                            foreach (DirectoryInfo modelCatDir in modelCatFolders)
                            {
                                // The empty filter passes every subfolder of the model catalogue
                                // folder to the .mxd search.
                                DirectoryInfo[] projectFolders = FileSystem.GetSubFolders(modelCatDir, ""); // can either be FolderW,FolderS, F1, F2
                                if (projectFolders != null)
                                {
                                    foreach (DirectoryInfo projectFolder in projectFolders)
                                    {
                                        // Only the top level of each project folder is searched,
                                        // so .mxd files nested deeper are not loaded.
                                        foreach (var file in projectFolder.GetFiles("*.mxd",SearchOption.TopDirectoryOnly))
                                        {
                                            fileNames.Add(file.FullName);
                                            Cursor.Current = Cursors.WaitCursor;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (fileNames.Count > 0)
                    {
                        var loader = new CalveNiaLoader(ConfigurationManager, ProjectRepository, fileNames);
                        var cnt = loader.StartProcess(Resources.REPOSITORY_LOADING_WORKSPACE_DIALOG_TITLE);
                        
                        // StartProcess returning -1 is taken as full success; any other value, for
                        // example 3, shows the warning that not all projects were loaded.
                        if (cnt != -1)
                        {
                            Context.ShowWarningMessage(Resources.NOT_ALL_PROJECTS_HAS_BEEN_LOADED);
                        }
                    }
                }

                // Check if the recent project exist in the new workspace otherwise remove
                if (ConfigurationManager.CurrentUser != null)
                {
                    var recentProjects = ConfigurationManager.CurrentUser.RecentProjects.GetAllProjects();
                    foreach (var p in recentProjects)
                    {
                        // Exists in new workspace?
                        if (ProjectRepository.GetProject(p.MxdFilePath) == null)
                        {
                            // Recent projects are matched to the repository by MxdFilePath, so an
                            // entry whose path no longer resolves is removed before the settings
                            // are saved.
                            ConfigurationManager.CurrentUser.RecentProjects.RemoveProjectByMxdPath(p.MxdFilePath);
                        }
                    }
                    // Save recent files
                    ConfigurationManager.CurrentUser.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                // Any exception during scanning, loading or pruning gives false, while the folder
                // properties keep the values set above.
                new FOGException(Resources.REPOSITORY_LOADING_PROJECT_WORKSPACE_ERROR, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the DirectoryInfo cannot be built, for example from an invalid path,
        /// or when the folder does not exist. Each message template gets the path as its only
        /// format argument.
        /// </summary>
        private DirectoryInfo CreateAndVerifyDirectoryInfo(string path, string cantLocateMessageTemplate, string doesNotExistMessageTemplate)
        {
            DirectoryInfo directory;
            try
            {
                directory = new DirectoryInfo(path);
            }
            catch (Exception ex)
            {
                new FOGException(string.Format(cantLocateMessageTemplate, path), ex);
                return null;
            }

            if (!directory.Exists)
            {
                new FOGException(string.Format(doesNotExistMessageTemplate, path));
                return null;
            }

            return directory;
        }

        /// <summary>
        /// State is cleared and ProjectListIsInvalidated raised before collection, so listeners can
        /// drop their references first. Returns false only when one of these steps throws.
        /// </summary>
        public bool UnLoadWorkspace()
        {
            try
            {
                IsWorkspace = false;
                MultiUserMode = false;
                ExternalDir = null;
                WorkspaceDir = null;
                ServerDir = null;
                OnProjectListIsInvalidated();

                // needed, otherwise arcgis complains about things like
                // "the object has been deleted" and "delete lock on models still exists"
                // system gabage collect (reclaims any global arcgis / ole)
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // 2nd gc - this may be required to actually free the arcgis objects
                GC.Collect();
                
                return true;
            }
            catch (Exception ex)
            {
                new FOGException(Resources.REPOSITORY_UNLOADING_PROJECT_WORKSPACE_ERROR, ex);
            }
            return false;
        }

        #endregion
    }
}
