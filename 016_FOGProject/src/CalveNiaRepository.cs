/*
 * Manages the set of loaded mapping projects, each found by its .mxd path, and which one is
 * current, tying that state to the host application's open document, user logon and licensing. A
 * path is loaded by checking its folder structure, reading its metadata for an engine type and
 * adding the resulting project object to an in-memory list. Opening either asks the application to
 * open another document or assigns the project as current. Assigning current requests an exclusive
 * license and may run an update with a backup before the list switches; the list's change event is
 * then turned into recent-project, initialization and notification steps. Host document events
 * pass through a nested proxy that keeps a comparer of document ids and a one-shot undo task,
 * while workspace mode scans a folder tree for projects and the other mode loads the user's recent
 * projects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Abstract;
using FOG.Project.ProjectManagement.Update.Backup;
using ESRI.ArcGIS.Geometry;
using System.Linq;

namespace FOG.Project
{
    #region Public
    /// <summary>
    /// Several public entry points show modal dialogs parented to the application window; depending
    /// on the method, errors are either thrown as typed exceptions or shown as messages and
    /// swallowed.
    /// </summary>
    public sealed class CalveNiaRepository : ICalveNiaRepository, IFOGRepository
    {
        #region Public
        #region Constants
        /// <summary>
        /// Extension used when LoadWorkspace searches model folders for project documents.
        /// </summary>
        public const string MXD_EXTENSION = ".mxd";
        #endregion Constants

        #region Methods
        /// <summary>
        /// Helpers are built in a fixed order: file system and data copier first, then the
        /// application context, then the validator, and only then the document-event proxy, whose
        /// constructor copies references to several of them.
        /// </summary>
        public CalveNiaRepository(IFogConfigurationManager configManager)
        {
            ConfigurationManager = configManager;
            m_fileSytem = new FogWorkspaceFileSystem(configManager);
            // The copier keeps a back reference to this repository.
            m_projectDataCopier = new CalveNiaDataCopier() { Repository = this };

            ServerRepository = new FOGServerRepository(configManager);

            m_appContext = new ApplicationContext(ConfigurationManager.Application);

            // Routes the list's change notification into OnCurrentProjectChangedInList, which
            // updates recent projects, the configured .mxd and initialization before this class
            // raises its own event.
            m_projectList.OnCurrentProjectChanged += OnCurrentProjectChangedInList;
            m_lastModifiedUpdater = new CalveNiaLastModifiedUpdater() { Context = m_appContext, Repository = this };
            // Must stay above the proxy line: the proxy's constructor reads
            // WorkspaceLocationChecker once and keeps that reference, so an assignment made later
            // would not reach it.
            WorkspaceLocationChecker = new WorkspaceLocationValidator() { ConfigurationManager = configManager };
            m_eventProxy = new CurrentProjectInitializerByDocumentEvents(this) { Context = m_appContext };
            m_projectInitializer = new FogCurrentProjectInitializer() { Context = m_appContext, Repository = this };
        }

        /// <summary>
        /// creates new project
        /// </summary>
        public void CreateNewProject()
        {
            // UserCanceledException and CalveNiaManagementWarningException pass through unchanged
            // so callers can tell a cancel or a warning from a failure; anything else is wrapped
            // with the generic create-project error, keeping the original as inner exception.
            try
            {
                FogNewProjectParameters projectParametes;
                // The dialog receives the file system, the current workspace folder and the
                // workspace flag; its parameters are copied out before the using block disposes
                // it.
                using (var newProjectDialog = new NewProjectDialog(m_fileSytem, WorkspaceDir, IsWorkspace))
                {
                    newProjectDialog.ShowDialog(m_appContext.ApplicationWnd);
                    // The main window is reactivated after the modal dialog closes, whatever the
                    // result.
                    m_appContext.ActivateApplicationWindow ();

                    // Any result other than OK ends creation silently with nothing created.
                    if (newProjectDialog.DialogResult != DialogResult.OK)
                    {
                        return;
                    }

                    projectParametes = newProjectDialog.NewProjectParameters;
                }
                    // Applies default domains to the chosen spatial reference and returns a
                    // recommended spatial index size, which feeds the template lookup on the next
                    // line.
                    float recommendedSpatialIndexSize = projectParametes.SetDefaultSpatialReferenceDomains();

                    DirectoryInfo sourceModelTemplateDir = GetCreateModelTemplate(projectParametes.ProjectType, projectParametes.SpatialReference, recommendedSpatialIndexSize);
                    // GetCreateModelTemplate returns null after showing a validation warning, so a
                    // null here and a missing folder both end as the same warning exception.
                    if (sourceModelTemplateDir == null || !sourceModelTemplateDir.Exists)
                    {
                        throw new CalveNiaManagementWarningException(Resources.CANT_FIND_TEMPLATES);
                    }
                    
                    // The true and false are the makeNew and templateModeCopy arguments of the
                    // copier. A null result means no project was produced, and creation ends
                    // quietly.
                    string mxdFileName = CopyProjectDataFromTemplate(Resources.CREATING_PROJECT, sourceModelTemplateDir,
                        projectParametes, true, false);

                    if (mxdFileName == null)
                    {
                        return;
                    }


                    // A failure to load the freshly copied project is reported as a warning
                    // exception, and the inner error is dropped.
                    try
                    {
                        LoadProject(mxdFileName);
                    }
                    catch (Exception)
                    {
                        throw new CalveNiaManagementWarningException(Resources.REPOSITORY_CANT_CREATE_PROJECT);
                    }

                    // The project is looked up again by path because LoadProject only adds it to
                    // the list and returns nothing.
                    ICalveNia newProject = GetProject(mxdFileName);
                    newProject.Metadata.MapSpatialReference = projectParametes.SpatialReference;
                    // When the dialog gave no distance reference, the project structure's
                    // calculation reference is used instead.
                    newProject.Metadata.DistanceSpatialReference = projectParametes.DistanceSpatialReference ??
                                                                   newProject.Structure.CalculationSpatialReference;
                    
                    // Metadata is marked as not initialized before opening; OpenProject then
                    // either asks the application to open the new .mxd or, when it is already the
                    // configured document, assigns it as current.
                    newProject.Metadata.Initialized = false;
                    OpenProject(newProject);
            }
            catch (UserCanceledException)
            {
                throw;
            }
            catch (CalveNiaManagementWarningException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception(Resources.ERROR_CANT_CREATE_NEW_PROJECT, ex);
            }
        }

        /// <summary>
        /// Opens the project.
        /// </summary>
        public void OpenProject()
        {
            // Every exception from showing the dialog or from opening the selected project is
            // replaced with the generic can't-open warning, and the original error is not kept.
            try
            {
                using (var openProjectDialog = new EvdaniaOpenProjectDialog(this, Resources.CAPTION_OPEN_PROJECT_DIALOG, false))
                {
                    DialogResult dialogResult = openProjectDialog.ShowDialog(m_appContext.ApplicationWnd);
                    m_appContext.ActivateApplicationWindow ();
                    // Only OK opens anything; the selection goes through OpenProject(ICalveNia),
                    // which throws for a null selection, and that too becomes the can't-open
                    // warning.
                    if (dialogResult == DialogResult.OK)
                    {
                        OpenProject(openProjectDialog.SelectedProject);
                    }
                }
            }
            catch
            {
                throw new CalveNiaManagementWarningException(Resources.CANT_OPEN_PROJECT);
            }
        }

        /// <summary>
        /// Adds the project for the given .mxd to the list without making it current; nothing is
        /// added when the path equals the current project's path, because CreateProjectObject then
        /// returns null.
        /// </summary>
        public void LoadProject(string mxdFileName)
        {
            try
            {
                ICalveNia project = CreateProjectObject(mxdFileName);
                if (project != null)
                {
                    AddProject(project);
                }
            }
            catch (UnknownProjectTypeException)
            {
                // Unknown engine types pass through unchanged, as do argument errors, which
                // include the ArgumentNullException thrown for a null path.
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are wrapped in a loading exception whose message ends with the
                // path in single quotes.
                throw new CalveNiaLoadingException(Resources.CANT_LOAD_PROJECT + " '" + mxdFileName + "'", ex);
            }
        }
        #endregion Methods

        #region Events
        /// <summary>
        /// Raised by CurrentProjectChanged after the button manager is notified, each time the list
        /// reports a change, also when the new current project is null.
        /// </summary>
        public event ICalveNiaRepository_CurrentProjectChangedEventHandler OnCurrentProjectChanged;
        #endregion Events
        #endregion Public

        #region Private
        #region Constants
        public const string LOCK_EXTENSION = ".lock";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Knows the workspace folder layout: consistency checks, listing of city, model catalogue
        /// and sub folders, and project path construction.
        /// </summary>
        readonly IFOGFileSystem m_fileSytem;
        readonly CalveNiaDataCopier m_projectDataCopier;
        /// <summary>
        /// Holds every loaded project and which of them is current; CurrentProject, the
        /// document-event proxy and the workspace logic all read or write it.
        /// </summary>
        readonly CalveNiaList m_projectList = new CalveNiaList();
        readonly ApplicationContext m_appContext;
        /// <summary>
        /// Remembers the id of the last opened document and of the last one that held a current
        /// project, so document events can tell whether the application left that project's
        /// document.
        /// </summary>
        readonly LastAndNewDocumentComparer m_lastDocumentComparer = new LastAndNewDocumentComparer();
        /// <summary>
        /// Receives the host document events forwarded by OnOpenDocument, OnNewDocument and
        /// OnBeforeCloseDocument.
        /// </summary>
        readonly CurrentProjectInitializerByDocumentEvents m_eventProxy;
        /// <summary>
        /// Runs project-specific initialization each time OnCurrentProjectChangedInList sees a
        /// non-null current project.
        /// </summary>
        readonly FogCurrentProjectInitializer m_projectInitializer;

        CalveNiaLastModifiedUpdater m_lastModifiedUpdater;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Decides whether an .mxd lies inside the workspace tree; the same instance is shared with
        /// the document-event proxy.
        /// </summary>
        IWorkspaceLocationValidator WorkspaceLocationChecker { get; set; }
        public IFOGServerRepository ServerRepository
        {
            get; private set;
        }

        bool m_isWorkspace;
        /// <summary>
        /// The setter keeps the list's workspace flag in step with this one; writing m_isWorkspace
        /// directly would let the two differ.
        /// </summary>
        public bool IsWorkspace
        {
            get
            {
                return m_isWorkspace;
            }
            private set
            {
                m_isWorkspace = value;
                m_projectList.IsWorkspace = value;
            }
        }

        /// <summary>
        /// Set by LoadWorkspace from the verified logon path and cleared by UnLoadWorkspace;
        /// DownloadProject and GetProjectPathInWorkspace read its FullName without a null check.
        /// </summary>
        public DirectoryInfo WorkspaceDir { get; set; }
        public DirectoryInfo ExternalDir { get; set; }
        /// <summary>
        /// Set only in multi-user sessions that give a server path; single-user sessions and
        /// UnLoadWorkspace clear it.
        /// </summary>
        public DirectoryInfo ServerDir { get; set; }
        /// <summary>
        /// True for workspace sessions that are not single-user; UnLoadWorkspace resets it to
        /// false.
        /// </summary>
        public bool MultiUserMode { get; private set; }

        public IFogConfigurationManager ConfigurationManager
        {
            get; private set;
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Runs for each change the list reports. For a non-null current project it records the
        /// project as recent, stores its .mxd as the configured current file, runs the initializer
        /// and registers the application's present document as the one holding a project, which is
        /// what lets the comparer later detect that another document was opened. CurrentProject is
        /// read through its getter, so with the extension disabled only the notification runs.
        /// </summary>
        private void OnCurrentProjectChangedInList(object sender, EventArgs e)
        {
            if (CurrentProject != null)
            {
                AddProjectToRecentProjectsList (CurrentProject);

                ConfigurationManager.CurrentMxdFile = CurrentProject.MxdFilePath;
                m_projectInitializer.InitializeCurrentProject(CurrentProject);
                m_lastDocumentComparer.RegisterOpenedFogDocument(ConfigurationManager.Application.Document);
            }
            
            CurrentProjectChanged();
        }

        public ICalveNia CurrentProject
        {
            get
            {
                // With the extension disabled the repository reports no current project even if
                // the list still holds one, so callers such as CloseProject and
                // CreateProjectObject see null.
                if (!ConfigurationManager.Extension.Enabled)
                {
                    return null;
                }
                return m_projectList.CurrentProject;
            }
            // Exceptions raised inside the setter are caught: critical update failures unload the
            // document, inconsistent data and I/O errors are shown as dialogs, and any other error
            // is shown with its full text.
            private set
            {
                try
                {
                    // Clearing goes straight to the list and then requests a license for
                    // ProjectTypes.Undefined, the same request CloseProject makes before closing.
                    if (value == null)
                    {
                        m_projectList.CurrentProject = null;
                        RequestExclusiveLicense(Interfaces.ProjectTypes.Undefined);
                        return;
                    }

                    // Assigning the project that is already current, or one not in the list, does
                    // nothing; projects must first be added through LoadProject,
                    // LoadProjectInternal or AddProject.
                    if (value.Equals(m_projectList.CurrentProject)
                        || !m_projectList.Contains(value))
                    {
                        return;
                    }

                    // The license is requested before any update or switch, so a refused license
                    // leaves no new project current.
                    ILicenseStatus requestResult = RequestExclusiveLicense(value.ProjectType);

                    // With no license the current project is closed without a further license
                    // request, and the license's own description is shown when it has one, the
                    // generic text otherwise.
                    if (requestResult.LicenseType == FogLicenseType.None)
                    {
                        CloseCurrentProjectIgnoreLicense();
                        string message = string.IsNullOrEmpty(requestResult.LicenseDescription)
                                             ? Resources.LICENCE_IS_NOT_AVAILABLE
                                             : requestResult.LicenseDescription;
                        m_appContext.ShowWarningMessage(message);
                        return;
                    }

                    bool showLicenseDialog = false;
                    // Demo licenses show the project's demo message, followed after a blank line
                    // by the license description when there is one, and then ask whether to start
                    // the license manager.
                    if (requestResult.LicenseType == FogLicenseType.Demo)
                    {
                        string message = value.DemoLicenseMessage;
                        if (!string.IsNullOrEmpty(requestResult.LicenseDescription))
                        {
                            message = message + Environment.NewLine + Environment.NewLine + requestResult.LicenseDescription;
                        }

                        ShowLicenseWarningMessage(message, ref showLicenseDialog);
                    }

                    // The age check and any update run before the list switch; a critical update
                    // failure jumps to the catch below, so the project is not made current.
                    OnSettingProjectAsCurrent(value);

                    // Hand-off to the list; its change notification is handled by
                    // OnCurrentProjectChangedInList.
                    m_projectList.CurrentProject = value;

                    // The license dialog opens only after the switch, and only when the user
                    // answered Yes to the demo-license question.
                    if (showLicenseDialog)
                    {
                        value.Structure.Extension.License.ShowLicenseDialog();
                    }
                }
                catch (CalveNiaUpdateCriticalException)
                {
                    // When the exception comes from UpdateProjectWithBackup, an undo task is
                    // already queued on the proxy; replacing the document here means it runs when
                    // the proxy next handles a new or opened document.
                    UnloadMxDocument();
                }
                catch (FogDataInconsistencyException ex)
                {
                    ex.ShowException(m_appContext.ApplicationWnd);
                }
                catch (IOException ex)
                {
                    m_appContext.ShowWarningMessage(ex.Message);
                }
                catch (Exception ex)
                {
                    m_appContext.ShowErrorMessage(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Appends the license-manager question after a blank line and sets the flag only on Yes;
        /// any other answer leaves it as passed in, which the setter initializes to false.
        /// </summary>
        private void ShowLicenseWarningMessage(string message, ref bool showLicenseDialog)
        {
            message = message + Environment.NewLine + Environment.NewLine +
                      Resources.DO_YOU_WANT_TO_START_LICENSE_MANAGER;
            DialogResult result = m_appContext.ShowMessage(message,
                                                 Resources.WARNING_CAPTION,
                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                showLicenseDialog = true;
            }
        }

        /// <summary>
        /// A too-old project is updated with a backup. Validation failures during that update are
        /// shown as warnings and the project still goes on; other failures propagate to the setter.
        /// OnBeforeAssignedAsCurrent runs last, after any update.
        /// </summary>
        private void OnSettingProjectAsCurrent(ICalveNia project)
        {
            ((ICalveNiaInitialize)project).CheckIfProjectIsTooOld();
            try
            {
                if (project.IsTooOld)
                {
                    // Can be exception here
                    UpdateProjectWithBackup(project);
                }
            }
            catch (FogValidationException ex)
            {
                m_appContext.ShowWarningMessage(ex.Message);
            }
            ((ICalveNiaInitialize)project).OnBeforeAssignedAsCurrent();
        }

        /// <summary>
        /// A new workflow is built on each call. After a successful update, metadata is reloaded
        /// and the age check repeated so IsTooOld reflects the updated files.
        /// </summary>
        private void UpdateProjectWithBackup(ICalveNia project)
        {
            var updateWorkflow = new CalveNiaUpdaterWorkflow() { Context = m_appContext, ProjectRepository = this };

            try
            {
                updateWorkflow.UpdateProjectWithBackup(project);
                project.Metadata.Reload();
                ((ICalveNiaInitialize)project).CheckIfProjectIsTooOld();
            }
            catch (CalveNiaUpdateCriticalException)
            {
                // On a critical failure an undo task built from the workflow's backup file is
                // queued for the next new or opened document, and the exception is rethrown toward
                // the setter, which unloads the current document.
                m_eventProxy.SetOnNextDocumentProcessing(updateWorkflow.CreateUndoTask(project, updateWorkflow.BackupFilePath));
                throw;
            }
        }



        /// <summary>
        /// Opens a new document from the first entry in the application's template list, which
        /// replaces the open map document.
        /// </summary>
        private void UnloadMxDocument()
        {
            ITemplates templates = m_appContext.Application.Templates;
            string templateFileName = templates[0];
            m_appContext.Application.NewDocument(false, templateFileName);
        }

        /// <summary>
        /// Sets specified <see cref="ICalveNia"/> as a current
        /// </summary>
        /// <param name="project"><see cref="ICalveNia"/></param>
        /// <exception cref="ArgumentNullException"> is thrown when parameter 'project' is null</exception>
        public void OpenProject(ICalveNia project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // A missing configured file is treated as an empty path so the comparison below does
            // not fail on null.
            string currentMxdFile = ConfigurationManager.CurrentMxdFile ?? string.Empty;
            string projectMxdFile = project.MxdFilePath;

            // When we are trying to open another project
            if (currentMxdFile.ToLower() != projectMxdFile.ToLower())
            {
                // The comparison above ignores case: "C:\Maps\A.mxd" and "c:\maps\a.mxd" count as
                // the same and go to direct assignment. For a different document an active edit
                // session must end first, or nothing happens; then the application opens the .mxd
                // and the method returns without touching CurrentProject.
                if (!TryCloseEditSessionIfOpened())
                {
                    return;
                }

                ConfigurationManager.Application.OpenDocument(project.MxdFilePath);
                return;
            }

            // Same document as the configured current file: the project is assigned directly,
            // going through the setter's license and update handling.
            CurrentProject = project;
        }


        /// <summary>
        /// Saves through the editor's UI when an edit session is active; returns true only when no
        /// session is active afterwards, and callers stop on false.
        /// </summary>
        private bool TryCloseEditSessionIfOpened()
        {
            var editor = new FogEditorContext(m_appContext.Editor);
            if (editor.IsInEditState)
            {
                editor.SaveWithUi(m_appContext.ApplicationWnd);
            }

            return !editor.IsInEditState;
        }

        /// <summary>
        /// Passes the type to the extension's license object; callers use the undefined type when
        /// no project is to be current.
        /// </summary>
        private ILicenseStatus RequestExclusiveLicense(Interfaces.ProjectTypes projectType)
        {
            return ConfigurationManager.Extension.License.RequestExclusiveLicense(projectType);
        }



        /// <summary>
        /// Counts every loaded project, current or not.
        /// </summary>
        public int ProjectsCount
        {
            get
            {
                return m_projectList.ProjectsCount;
            }
        }

        /// <summary>
        /// Same steps as LoadProject without exception translation; CopyProject uses it and
        /// translates the errors itself.
        /// </summary>
        internal void LoadProjectInternal(string mxdFileName)
        {
            ICalveNia project = CreateProjectObject(mxdFileName);
            if (project != null)
            {
                AddProject(project);
            }
        }

        /// <summary>
        /// Turns a path into a project object without adding it to the list.
        /// </summary>
        private ICalveNia CreateProjectObject(string mxdFileName)
        {
            if (mxdFileName == null)
            {
                throw new ArgumentNullException("mxdFileName");
            }

            // An exact, case-sensitive match with the current project returns null, which callers
            // take to mean nothing to add.
            if (CurrentProject != null && CurrentProject.MxdFilePath == mxdFileName)
            {
                return null;
            }

            // A failed structure check also removes the path from the logged-on user's recent
            // projects, so it is not offered again.
            if (!m_fileSytem.IsProjectDirectoryStructureConsistent(mxdFileName))
            {
                if (ConfigurationManager.CurrentUser != null)
                {
                    ConfigurationManager.CurrentUser.RecentProjects.RemoveProjectByMxdPath(mxdFileName);
                }
                throw new InconsistentProjectException(Resources.INCONSISTENT_PROJECT_FILE_STRUCTURE);
            }

            string projectDirectory = Path.GetDirectoryName(mxdFileName);

            // Metadata is read from the folder that contains the .mxd.
            ICalveNiaMetadata metadata = new CalveNiaMetadata(projectDirectory, mxdFileName, ConfigurationManager);

            var engineTypeId = metadata.GetEngineTypeFromMetadata();
            // An undefined engine type yields one of two messages: one when the Engine value is
            // absent or empty, another that names the value that was not recognized.
            if (engineTypeId == Interfaces.ProjectTypes.Undefined)
            {
                string value = metadata.GetStringValueOrEmpty("Engine");
                string errorMsg = (value == String.Empty
                    ? Resources.NO_ENGINE_TYPE_IN_METADATA
                    : string.Format(Resources.UNKNOWN_ENGINE_TYPE_IN_METADATA, value));

                throw new UnknownProjectTypeException(errorMsg);
            }

            // The configuration manager picks the concrete project class from the engine type.
            return ConfigurationManager.CreateProjectObject(engineTypeId, mxdFileName, metadata);
        }

        #region WorkspaceRelative



        /// <summary>
        /// Logs off the current user and unloads the workspace.
        /// </summary>
        public void Logoff()
        {
            // The application lifecycle hook runs before the configuration logs off and the
            // workspace unloads. For UnauthorizedAccessException the workspace is still unloaded,
            // any error from that is dropped, and the exception is rethrown; other exceptions
            // propagate with the workspace left loaded.
            try
            {
                ((IFogApplicationLifeCycle)ConfigurationManager.Extension.FogApplication).OnLogoff();
                ConfigurationManager.Logoff();
                UnLoadWorkspace();
            }
            catch (UnauthorizedAccessException)
            {
                // Used to differentiate case in calling method
                // In this case logoff should finish
                try
                {
                    UnLoadWorkspace();
                }
                catch (Exception)
                {
                    
                    // ignored
                }

                throw;
            }
        }

        /// <summary>
        /// Logs on a user and loads the projects.
        /// </summary>
        public void Logon()
        {
            // Builds the logon workflow and supplies the project-loading step as a handler;
            // Logon(false) drives the logon and invokes it. Errors are logged with their message
            // and rethrown unchanged.
            try
            {
                var logonWorkflow = new FogLogonWorkflow()
                                        {
                                            Context = m_appContext,
                                            ProjectRepository = this,
                                            WorkspaceLocationChecker = WorkspaceLocationChecker
                                        };
                // The handler's result tells the workflow whether loading worked: false for an
                // unknown user or a failed workspace load. The result of LoadRecentProjects is
                // ignored, so a partial recent-project load still counts as success.
                logonWorkflow.TryLoadProjects += (sender, settings) =>
                {

                    if (!ConfigurationManager.SetCurrentUserByName(settings.UserName))
                    {
                        return false;
                    }

                    if (settings.IsWorkspaceSession)
                    {
                        if (!LoadWorkspace(settings))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        LoadRecentProjects();
                    }

                    if (settings.ShouldOpenProjectOnLogon)
                    {
                        // FromWorkspace shows the open dialog and CreateNew runs the create
                        // dialog, with warnings from either shown rather than thrown; every other
                        // way loads and opens one project path.
                        var way = settings.OpeningOnLogonWay;
                        if (way != CalveNiaOpeningOnLogonWay.FromWorkspace &&
                            way != CalveNiaOpeningOnLogonWay.CreateNew)
                        {
                            string projectPath;
                            // FromProjectList uses the path picked in the list; the other ways
                            // take the last array element, so with recent projects [a.mxd, b.mxd]
                            // b.mxd is opened.
                            if (way == CalveNiaOpeningOnLogonWay.FromProjectList)
                            {
                                projectPath = settings.SelectedProjectPathInList;
                            }
                            else if (settings.RecentProjects.Any())
                            {
                                // Last opened project
                                projectPath = settings.RecentProjects[settings.RecentProjects.Length - 1].MxdFilePath;
                            }
                            else
                            {
                                // With no recent projects the user is warned and logon still
                                // succeeds with nothing opened.
                                m_appContext.ShowWarningMessage(Resources.NO_PROJECT_SELECTED);
                                return true;
                            }

                            try
                            {
                                // A load failure becomes a management exception naming the path,
                                // which ends the handler with an exception instead of a result.
                                LoadProject(projectPath);
                            }
                            catch (Exception)
                            {
                                throw new CalveNiaManagementException(
                                    Resources.UNABLE_TO_LOAD_PROJECT + "\n '" + projectPath + "'");
                            }

                            // After loading, the project goes through OpenProject, which may open
                            // its document instead of assigning it directly.
                            OpenProject(GetProject(projectPath));

                        }
                        else if (way == CalveNiaOpeningOnLogonWay.CreateNew)
                        {
                            try
                            {
                                CreateNewProject();
                            }
                            catch (CalveNiaManagementWarningException ex)
                            {
                                m_appContext.ShowWarningMessage(ex.Message);
                            }
                        }
                        else
                        {
                            try
                            {
                                OpenProject();
                            }
                            catch (CalveNiaManagementWarningException ex)
                            {
                                m_appContext.ShowWarningMessage(ex.Message);
                            }
                        }
                    }

                    return true;
                };

                logonWorkflow.Logon(false);
            }
            catch (Exception ex)
            {
                FOGLogger.Log(string.Format("Logon(): error. Reason: {0}", ex.Message), ActiveLoggerFlags.Exception);
                throw;
            }
        }

        /// <summary>
        /// Used when the application already shows a project document: Logon(true) runs the same
        /// user and project-list steps, then the configured current .mxd is loaded and assigned as
        /// current directly, skipping OpenProject's document switch.
        /// </summary>
        private void LogonWithCurrentDocument()
        {
            try
            {
                var logonWorkflow = new FogLogonWorkflow()
                {
                    Context = m_appContext,
                    ProjectRepository = this,
                    WorkspaceLocationChecker = WorkspaceLocationChecker
                };
                logonWorkflow.TryLoadProjects += (sender, settings) =>
                {

                    if (!ConfigurationManager.SetCurrentUserByName(settings.UserName))
                    {
                        return false;
                    }

                    if (settings.IsWorkspaceSession)
                    {
                        if (!LoadWorkspace(settings))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        LoadRecentProjects();
                    }

                    // Whatever document the configuration last recorded as current is the one
                    // loaded.
                    string projectPath = ConfigurationManager.CurrentMxdFile;
                    try
                    {
                        LoadProject(projectPath);
                    }
                    catch (Exception)
                    {
                        throw new CalveNiaManagementException(
                            Resources.UNABLE_TO_LOAD_PROJECT + "\n '" + projectPath + "'");
                    }

                    // Direct assignment still goes through the setter's license and update
                    // handling.
                    CurrentProject = GetProject(projectPath);

                    return true;
                };

                logonWorkflow.Logon(true);
            }
            catch (Exception ex)
            {
                FOGLogger.Log(string.Format("Logon(): error. Reason: {0}", ex.Message), ActiveLoggerFlags.Exception);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Delegates to the validator; myPCPath is the workspace root folder.
        /// </summary>
        internal bool IsMxdInWorkspace(string mxdFileName, string myPCPath)
        {
            return WorkspaceLocationChecker.IsMxdInWorkspace(mxdFileName, myPCPath);
        }

        /// <summary>
        /// Closes the current project.
        /// </summary>
        public void CloseProject()
        {
            // Nothing happens without a current project, which includes the case where the
            // extension is disabled.
            if (CurrentProject == null)
            {
                return;
            }

            // The undefined-type license request comes before the close, unlike the internal close
            // used when a license is refused.
            RequestExclusiveLicense(Interfaces.ProjectTypes.Undefined);

            CloseCurrentProjectIgnoreLicense();

            // When the configuration manager also supplies plugin factories, each factory disposes
            // its structure after the close.
            var pluginFactoriesProvider = ConfigurationManager as IFogPluginFactoriesProvider;
            if (pluginFactoriesProvider != null && pluginFactoriesProvider.PluginFactories.ListFactories != null)
            {
                foreach (var pluginFactory in pluginFactoriesProvider.PluginFactories.ListFactories)
                {
                    pluginFactory.DisposeFogStructure();
                }
            }
        }

        /// <summary>
        /// Closes without any license request, for the license-refused path in the setter and after
        /// CloseProject's own request. Errors are shown as messages, not thrown.
        /// </summary>
        private void CloseCurrentProjectIgnoreLicense()
        {
            try
            {
                if (CurrentProject == null)
                {
                    return;
                }

                // An edit session that stays active keeps the project current.
                if (!TryCloseEditSessionIfOpened())
                {
                    return;
                }



                // Clears the list directly, so the setter's license request is not repeated.
                m_projectList.CurrentProject = null;


                // An untitled map is shown only when the last opened document is the one that held
                // the project, so an unrelated document is left in place.
                if (m_lastDocumentComparer.IsLastOpenedDocumentAFogOne())
                {
                    ConfigurationManager.ShowUntitledMxd(true);
                }
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }

        public void DeleteProject(ICalveNia project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // The current project cannot be deleted; the match uses exact, case-sensitive paths.
            if (CurrentProject != null && CurrentProject.MxdFilePath == project.MxdFilePath)
            {
                throw new InvalidOperationException(Resources.YOU_CANT_DELETE_PROJECT_TRY_REOPEN);
            }

            m_projectList.DeleteProject(project);
        }

        /// <summary>
        /// Removes the project from both the loaded list and the user's recent projects; a
        /// logged-on user is required, since CurrentUser is read without a null check.
        /// </summary>
        public void RemoveProjectFromProjectList(ICalveNia project)
        {
            m_projectList.Projects.Remove(project);
            ConfigurationManager.CurrentUser.RecentProjects.RemoveProjectByMxdPath(project.MxdFilePath);
        }

        /// <summary>
        /// Editing needs a current project; without one nothing happens.
        /// </summary>
        public void EditProject()
        {
            if (CurrentProject != null)
            {
                CurrentProject.Edit(this);
            }
        }

        /// <summary>
        /// The out value stays null unless the copy, load and metadata update all complete.
        /// </summary>
        public void CopyProject(ICalveNia sourceProject, out string projectCopyMxdFileName)
        {
            if (sourceProject == null)
            {
                throw new ArgumentNullException("sourceProject");
            }

            projectCopyMxdFileName = null;
            try
            {
                using (var copyProjectDialog = new CopyProjectDialog(this, sourceProject, false))
                {
                    // Cancel, or OK without a target folder, ends the method with no copy.
                    if (copyProjectDialog.ShowDialog(m_appContext.ApplicationWnd) == DialogResult.OK
                        && copyProjectDialog.NewProjectDir != null)
                    {
                        // The copy keeps the source's city folder name and uses the catalogue name
                        // chosen in the dialog; a null result means nothing was produced.
                        string mxdFileName = CopyProjectData(Resources.COPYING,
                            sourceProject,
                            copyProjectDialog.NewProjectDir,
                            ((ICalveNiaWorkspaceLocation)sourceProject.Metadata).CityCatalogue,
                            copyProjectDialog.ModelCatalogueDirName, true);
                        if (mxdFileName != null)
                        {
                            // Update metadata of the project to save new parameters
                            LoadProjectInternal(mxdFileName);
                            ICalveNia project = GetProject(mxdFileName);
                            project.Metadata.SetValue("Description", copyProjectDialog.
                                                                                              DescriptionText);
                            // The new description is saved through Update(IsWorkspace, true); the
                            // source's map spatial reference is then assigned to the copy.
                            project.Metadata.Update(IsWorkspace, true);
                            project.Metadata.MapSpatialReference = sourceProject.Metadata.MapSpatialReference;

                            projectCopyMxdFileName = mxdFileName;
                        }
                    }
                }
            }
            catch (InconsistentProjectException ex)
            {
                // Structure and engine-type failures while loading the copy become copy exceptions
                // carrying the same message.
                throw new CopyProjectException(ex.Message);
            }
            catch (UnknownProjectTypeException ex)
            {
                throw new CopyProjectException(ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when the dialog is cancelled or gives no folder; every later failure
        /// throws. The new project is built from a template for the source's type and map spatial
        /// reference, with 0 as the recommended index size, and then receives metadata and data
        /// from the current project.
        /// </summary>
        public bool CutProject(ICalveNia sourceProject)
        {
            // Dialog values are captured into locals because the dialog is disposed before the
            // copying work starts.
            CutProjectOptions cutOptions;
            CalveNiaRepositoryName projectName;
            string projectDescription;
            using (var copyProjectDialog = new CopyProjectDialog(this, sourceProject, true))
            {
                if (copyProjectDialog.ShowDialog(m_appContext.ApplicationWnd) != DialogResult.OK || copyProjectDialog.NewProjectDir == null)
                {
                    return false;
                }
                projectName = new CalveNiaRepositoryName
                {
                    NewProjectDir = copyProjectDialog.NewProjectDir,
                    CityDirName = ((ICalveNiaWorkspaceLocation)sourceProject.Metadata).CityCatalogue,
                    ModelCatalogueDirName = copyProjectDialog.ModelCatalogueDirName,
                };
                projectDescription = copyProjectDialog.DescriptionText;
                cutOptions = copyProjectDialog.CutOptions;
            }



            // A null template from a validation failure is passed on to the copier unchanged.
            DirectoryInfo sourceModelTemplateDir = GetCreateModelTemplate(sourceProject.ProjectType, sourceProject.Metadata.MapSpatialReference, 0f);

            string mxdFileName = CopyProjectDataFromTemplate(Resources.COPYING, sourceModelTemplateDir, projectName, true, false);

            string errMessageSeparatorLines = Environment.NewLine + Environment.NewLine;
            // A null or empty copy result aborts with the source project's path after two line
            // breaks.
            if (string.IsNullOrEmpty(mxdFileName))
            {
                throw new CalveNiaManagementException(Resources.REPOSITORY_CANT_CREATE_PROJECT +
                    errMessageSeparatorLines + sourceProject.ProjectPath);
            }

            try
            {
                LoadProject(mxdFileName);
            }
            catch (Exception)
            {
                throw new CalveNiaManagementException(Resources.CANT_LOAD_CREATED_PROJECT + errMessageSeparatorLines + mxdFileName);
            }

            ICalveNia newProject = GetProject(mxdFileName);
            if (newProject == null)
            {
                throw new CalveNiaManagementException(Resources.CANT_FIND_CREATED_PROJECT +
                    errMessageSeparatorLines + mxdFileName);
            }
            // The new project's content is loaded before its metadata and data are filled.
            newProject.LoadProject();


            // Metadata, distance reference and data come from CurrentProject, so a current project
            // is required here; the map reference comes from the focus map instead.
            newProject.Metadata.CopyValues(CurrentProject.Metadata);
            newProject.Metadata.SetValue("Description", projectDescription);
            newProject.Metadata.MapSpatialReference = m_appContext.FocusMap.SpatialReference;
            newProject.Metadata.DistanceSpatialReference = CurrentProject.Metadata.DistanceSpatialReference;
            newProject.Metadata.Initialized = false;
            // Update metadata of the project to save new parameters
            newProject.Metadata.Update(IsWorkspace, true);

            try
            {
                // Failures from the cut are rewrapped with the new .mxd path and the original
                // message.
                CurrentProject.CutTo(newProject, cutOptions);
            }
            catch (CalveNiaManagementException ex)
            {
                throw new CalveNiaManagementException(Resources.CANT_COPY_DATA_TO_COPY_PROJECT +
                    errMessageSeparatorLines +
                    mxdFileName + errMessageSeparatorLines + ex.Message);
            }

            // Yes opens the new project through OpenProject; No calls the new project's
            // CloseProject instead.
            if (m_appContext.ShowMessage(
                Resources.DO_YOU_WANT_TO_OPEN_PROJECT, Resources.QUESTION_CAPTION,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                OpenProject(newProject);
            }
            else
            {
                newProject.CloseProject();
            }

            return true;
        }

        /// <summary>
        /// Cancel ends the method; OK with no selection shows an info message.
        /// </summary>
        public void UploadProject()
        {
            using (var uploadProjectDialog = new UploadProjectDialog(this))
            {
                if (uploadProjectDialog.ShowDialog(m_appContext.ApplicationWnd) != DialogResult.OK)
                {
                    return;
                }
                ICalveNia project = uploadProjectDialog.SelectedProject;
                if (project == null)
                {
                    m_appContext.ShowInfoMessage(Resources.NO_PROJECT_SELECTED);
                    return;
                }

                // Need to have the opportunity to finish openning MXD when uploading is started from startup dialog
                Application.DoEvents();
                Application.DoEvents();

                // The uploader shares this repository's file system and data copier and uses the
                // application window as parent.
                var projectUploader = new CalveNiaUploader
                                      {
                                          Repository = this,
                                          FileSytem = m_fileSytem,
                                          ProjectDataCopier = m_projectDataCopier,
                                          ParentWindow = m_appContext.ApplicationWnd
                                      };
                projectUploader.UploadProject(project);
            }
        }

        public void DownloadProject()
        {
            // WorkspaceDir must be set, since its FullName is read here. When the server workspace
            // reloads, the server repository is handed the local current project before its
            // projects are listed in a download dialog.
            if (ServerRepository.ReloadServerWorkspace(ServerDir, WorkspaceDir.FullName))
            {
                ((IFOGRepository)ServerRepository).OpenProject(CurrentProject);
                using (var openProjectDialog = new OpenProjectDialog(
                    (IFOGRepository)ServerRepository, Resources.DOWNLOAD_PROJECT_FROM_SERVER, true))
                {
                    DialogResult dialogResult = openProjectDialog.ShowDialog(m_appContext.ApplicationWnd);
                    m_appContext.ActivateApplicationWindow ();
                    if (dialogResult == DialogResult.OK)
                    {
                        ICalveNia project = openProjectDialog.SelectedProject;

                        var projectDownloader = new CalveNiaDownloader()
                                                {
                                                    Repository = this,
                                                    FileSytem = m_fileSytem,
                                                    ProjectDataCopier = m_projectDataCopier
                                                };

                        // A null result ends the method without asking to open anything.
                        ICalveNia downloadedProject = projectDownloader.DownloadProject(project);
                        if (downloadedProject == null)
                        {
                            return;
                        }

                        if (m_appContext.
                                ShowMessage(Resources.DO_YOU_WANT_TO_OPEN_DOWNLOADED_PROJECT,
                                            Resources.QUESTION_CAPTION,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            OpenProject(downloadedProject);
                        }
                    }
                }
            }
            else
            {
                // When reloading fails, a FOGException is constructed with a server-folder
                // message, or with a specify-path message when no server folder is set; the object
                // is created but not thrown, so the method returns normally.
                if (ServerDir != null)
                {
                    FOGException errMessage = new FOGException(
                        Resources.UNABLE_TO_CONNECT_TO_SERVER_FOLDER + ServerDir.FullName, null, true);
                }
                else
                {
                    FOGException errMessage = new FOGException(
                        Resources.SERVER_IS_UNAVAILABLE_SPECIFY_PATH, null, true);
                }
            }
        }

        /// <summary>
        ///     Loads the recent projects.
        /// </summary>
        public bool LoadRecentProjects()
        {
            // The workspace is unloaded first, so existing projects and workspace mode are
            // cleared. Returns true when the loader returns -1 or when the list has entries but
            // none exists on disk; false when the list is null or empty, when some failed, or on
            // an error. Three entries with two existing and both loaded give true.
            try
            {
                UnLoadWorkspace();
                IFogRecentProject[] fogRecentProjects = ConfigurationManager.CurrentUser.RecentProjects.GetAllProjects();
                if (fogRecentProjects != null && fogRecentProjects.Length > 0)
                {
                    // Null entries and entries whose Exists is false are skipped.
                    var mxdFiles = (from recentProject in fogRecentProjects where recentProject != null && recentProject.Exists select recentProject.MxdFilePath).ToList();

                    if (mxdFiles.Count > 0)
                    {
                        var loader = new CalveNiaLoader(ConfigurationManager, this, mxdFiles);
                        int loadedResult = loader.StartProcess(Resources.REPOSITORY_LOADING_RECENT_PROJECTS_DIALOG_TITLE);
                        // Any loader result other than -1 counts as a partial load and is reported
                        // as a warning.
                        if (loadedResult != -1)
                        {
                            m_appContext.ShowWarningMessage(Resources.NOT_ALL_PROJECTS_HAS_BEEN_LOADED);
                            return false;
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Errors are wrapped in a FOGException that is not thrown; the method falls
                // through to false.
                FOGException error = new FOGException(Resources.REPOSITORY_LOADING_RECENT_PROJECTS_ERROR, ex, true);
            }
            return false;
        }

        /// <summary>
        ///     Loads the workspace.
        /// </summary>
        /// <param name="logonSessionSettings"></param>
        private bool LoadWorkspace(FogLogonUserSettingsAdapter logonSessionSettings)
        {
            // Workspace mode is set before any check, so the false returns below leave IsWorkspace
            // true and MultiUserMode as computed here.
            IsWorkspace = true;
            MultiUserMode = !logonSessionSettings.IsSingleUserSession;

            // The wait cursor covers verification and scanning; the scan loop sets it again for
            // each file found.
            Cursor.Current = Cursors.WaitCursor;
            // An external folder is optional, but when given it must exist or the load fails.
            if (!string.IsNullOrEmpty(logonSessionSettings.ExternalPath))
            {

                ExternalDir = CreateAndVerifyDirectoryInfo(logonSessionSettings.ExternalPath, Resources.CANT_LOCATE_EXTERNAL_FOLDER_TEMPLATE, Resources.REPOSITORY_MISSING_EXTERNAL_FOLDER);
                if (ExternalDir == null)
                {
                    return false;
                }
            }

            // The server folder is checked only in multi-user sessions; single-user sessions clear
            // it.
            if (!logonSessionSettings.IsSingleUserSession)
            {
                if (!string.IsNullOrEmpty(logonSessionSettings.ServerPath))
                {
                    ServerDir = CreateAndVerifyDirectoryInfo(
                        logonSessionSettings.ServerPath, Resources.CANT_LOCATE_SERVER_FOLDER_TEMPLATE,
                        Resources.REPOSITORY_MISSING_SERVER_FOLDER);
                    if (ServerDir == null)
                    {
                        return false;
                    }
                }
            }
            else
            {
                ServerDir = null;
            }

            // MyPcPath is required; without it an error object is built, WorkspaceDir is cleared
            // and the load fails.
            if (!string.IsNullOrEmpty(logonSessionSettings.MyPcPath))
            {
                // Only the folders checked above are kept; one left over from an earlier session is not.
                DirectoryInfo verifiedExternalDir = string.IsNullOrEmpty(logonSessionSettings.ExternalPath) ? null : ExternalDir;
                DirectoryInfo verifiedServerDir = string.IsNullOrEmpty(logonSessionSettings.ServerPath) ? null : ServerDir;
                if (WorkspaceDir != null)
                {
                    // Same root as already loaded: returns true without rescanning or pruning
                    // recent projects. The comparison is exact and case-sensitive.
                    if (WorkspaceDir.FullName == logonSessionSettings.MyPcPath)
                    {
                        return true;
                    }

                    // A different root unloads the old workspace first, and a failed unload fails
                    // the load.
                    if (!UnLoadWorkspace())
                    {
                        return false;
                    }
                    // UnLoadWorkspace resets the mode flags and the folders, so they are set again here.
                    IsWorkspace = true;
                    MultiUserMode = !logonSessionSettings.IsSingleUserSession;
                    ExternalDir = verifiedExternalDir;
                    ServerDir = verifiedServerDir;
                }
                else
                {
                    // When we open more then 1 project in 1-user mode and then log off
                    // UnLoadWorkspace() performs dummy and we have those projects still opened
                    // We need to close them explicitly - use if if someone exits with several
                    // projects opened as 'One-user mode'
                    if (m_projectList.ProjectsCount > 0)
                    {
                        if (!UnLoadWorkspace())
                        {
                            return false;
                        }

                        // The mode flags and the folders are restored here because UnLoadWorkspace
                        // cleared them after they were set at the start of this method.
                        IsWorkspace = true;
                        MultiUserMode = !logonSessionSettings.IsSingleUserSession;
                        ExternalDir = verifiedExternalDir;
                        ServerDir = verifiedServerDir;
                    }
                }
                // The root is verified only after any unload, so a bad path leaves no workspace
                // loaded.
                WorkspaceDir = CreateAndVerifyDirectoryInfo(
                    logonSessionSettings.MyPcPath, Resources.CANT_LOCATE_WORKSPACE_FOLDER_TEMPLATE,
                    Resources.REPOSITORY_WORKSPACE_FOLDER_DOES_NOT_EXIST);
                if (WorkspaceDir == null)
                {
                    return false;
                }
            }
            else
            {
                FOGException errMessage =
                    new FOGException(Resources.REPOSITORY_MISSING_WORKSPACE_FOLDER, null, true);
                WorkspaceDir = null;
                return false;
            }

            try
            {
                // The scan goes from city folders to model catalogues to their sub folders and
                // collects .mxd files directly inside each sub folder. Two cities with one
                // catalogue each and three sub folders holding one .mxd each give six paths for
                // the loader.
                DirectoryInfo[] cityDirs = m_fileSytem.GetAllCityFolders(WorkspaceDir.FullName);

                if (cityDirs != null)
                {
                    // The list is cleared only when city folders were returned; a null result
                    // leaves it as it was.
                    m_projectList.Clear();
                    var mxdFiles = new List<string>();
                    foreach (DirectoryInfo cityDir in cityDirs)
                    {
                        DirectoryInfo[] modelCatalogues = m_fileSytem.GetAllModelCatalogueFolders(cityDir);
                        if (modelCatalogues != null)
                        {
                            foreach (DirectoryInfo modelCatalogue in modelCatalogues)
                            {
                                DirectoryInfo[] modelDirs = m_fileSytem.GetSubFolders(modelCatalogue, "");
                                if (modelDirs != null)
                                {
                                    foreach (DirectoryInfo modelDir in modelDirs)
                                    {
                                        foreach (FileInfo mxdFile in modelDir.GetFiles("*" + MXD_EXTENSION, SearchOption.TopDirectoryOnly))
                                        {
                                            mxdFiles.Add(mxdFile.FullName);
                                            Cursor.Current = Cursors.WaitCursor;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (mxdFiles.Count > 0)
                    {
                        var loader = new CalveNiaLoader(ConfigurationManager, this, mxdFiles);
                        // Partial loads are warned about, but the workspace still counts as
                        // loaded.
                        int loadedResult = loader.StartProcess(Resources.REPOSITORY_LOADING_WORKSPACE_DIALOG_TITLE);
                        if (loadedResult != -1)
                        {
                            m_appContext.ShowWarningMessage(Resources.NOT_ALL_PROJECTS_HAS_BEEN_LOADED);
                        }
                    }

                }

                // Recent projects not among the loaded ones are removed and the user settings
                // saved, so the recent list matches the workspace.
                if (ConfigurationManager.CurrentUser != null)
                {
                    var recentProjects = ConfigurationManager.CurrentUser.RecentProjects.GetAllProjects();
                    foreach (IFogRecentProject recentProject in recentProjects)
                    {
                        if (GetProject(recentProject.MxdFilePath) == null)
                        {
                            ConfigurationManager.CurrentUser.RecentProjects.RemoveProjectByMxdPath(recentProject.MxdFilePath);
                        }
                    }
                    ConfigurationManager.CurrentUser.SaveSettings();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any scan error is wrapped in a FOGException that is not thrown, and the load
                // fails.
                FOGException error = new FOGException(Resources.REPOSITORY_LOADING_PROJECT_WORKSPACE_ERROR, ex, true);
                return false;
            }
        }

        /// <summary>
        /// Returns null on failure after building a FOGException from a template formatted with the
        /// path: the first template when the path cannot form a DirectoryInfo, the second when the
        /// folder does not exist.
        /// </summary>
        private DirectoryInfo CreateAndVerifyDirectoryInfo(string path, string cantLocateMessageTemplate, string doesNotExistMessageTemplate)
        {
            DirectoryInfo result;
            try
            {
                result = new DirectoryInfo(path);
            }
            catch (Exception ex)
            {
                FOGException errMessage = new FOGException(
                    string.Format(cantLocateMessageTemplate, path), ex, true);
                return null;
            }

            if (!result.Exists)
            {
                FOGException errMsg = new FOGException(
                    string.Format(doesNotExistMessageTemplate, path), null, true);
                return null;
            }

            return result;
        }

        /// <summary>
        ///     Unloads the workspace.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        public bool UnLoadWorkspace()
        {
            try
            {
                // Goes through the setter, which clears the list's current project and requests
                // the undefined license.
                CurrentProject = null;

                IsWorkspace = false;
                MultiUserMode = false;

                ExternalDir = null;
                WorkspaceDir = null;
                ServerDir = null;


                // Clears the list, then collects garbage, waits for pending finalizers and
                // collects again so objects released by those finalizers are reclaimed as well.
                m_projectList.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                // Errors produce a FOGException that is not thrown, and false is returned.
                FOGException error = new FOGException(Resources.REPOSITORY_UNLOADING_PROJECT_WORKSPACE_ERROR, ex, true);
            }
            return false;
        }

        /// <summary>
        /// Gets the project by the index
        /// </summary>
        /// <param name="index">index in the list</param>
        /// <returns><see cref="ICalveNia"/> with the specified index</returns>
        public ICalveNia GetProject(int index)
        {
            // Valid indexes run from 0 to count minus one; with three projects, -1 and 3 both give
            // null.
            if (index > -1 && index < m_projectList.ProjectsCount)
            {
                return m_projectList.Projects[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the project from the list by the file path
        /// </summary>
        /// <param name="mxdFilePath">path of the mxd file</param>
        /// <returns><see cref="ICalveNia"/> with the specified mxd file</returns>
        /// <exception cref="ArgumentNullException">parameter 'mxdFilePath' can't be null</exception>
        public ICalveNia GetProject(string mxdFilePath)
        {
            // The lookup by path is done entirely by the list.
            return m_projectList.GetProject(mxdFilePath);
        }

        /// <summary>
        /// Determines whether <see cref="ICalveNiaRepository"/> contains specified <see cref="ICalveNia"/>.
        /// </summary>
        /// <param name="project"><see cref="ICalveNia"/> to search in the current instance of the <see cref="ICalveNiaRepository"/>.</param>
        /// <returns><c>true</c> if the current instance of the <see cref="ICalveNiaRepository"/> contains the specified project; otherwise, <c>false</c></returns>
        public bool Contains(ICalveNia project)
        {
            return m_projectList.Contains(project);
        }

        /// <summary>
        /// Determines whether <see cref="ICalveNiaRepository"/> contains mxd with specified mxd file name.
        /// </summary>
        /// <param name="mxdFileName">mxd file name to search in the current instance of the <see cref="ICalveNiaRepository"/>.</param>
        /// <returns><c>true</c> if the current instance of the <see cref="ICalveNiaRepository"/> contains the mxd with specified name; otherwise, <c>false</c></returns>
        /// <exception cref="ArgumentNullException">mxdFileName can't be null</exception>
        public bool Contains(string mxdFileName)
        {
            return m_projectList.Contains(mxdFileName);
        }

        #region Events
        /// <summary>
        /// The proxy returns false on every path.
        /// </summary>
        public bool OnBeforeCloseDocument()
        {
            return m_eventProxy.OnBeforeCloseDocument();
        }

        /// <summary>
        /// Forwarded to the proxy, which first runs any pending undo task; OnOpenDocument below
        /// does the same.
        /// </summary>
        public void OnNewDocument()
        {
            m_eventProxy.OnNewDocument();
        }

        public void OnOpenDocument()
        {
            m_eventProxy.OnOpenDocument();
        }

        #endregion Events

        /// <summary>
        /// Adds to the list without changing the current project.
        /// </summary>
        private void AddProject(ICalveNia project)
        {
            m_projectList.AddProject(project);
        }

        /// <summary>
        /// Returns the copy's .mxd path, or null when nothing was produced, which CopyProject
        /// checks.
        /// </summary>
        private string CopyProjectData(string actionName, ICalveNia sourceProject, DirectoryInfo newProjectDir,
            string cityDirName, string modelCatalogDirName, bool makeNew)
        {
            return m_projectDataCopier.Copy(actionName, sourceProject, newProjectDir, cityDirName, modelCatalogDirName, makeNew);
        }

        /// <summary>
        /// Same contract for template-based copies; makeNew and templateModeCopy are passed
        /// through.
        /// </summary>
        private string CopyProjectDataFromTemplate(string action, DirectoryInfo sourceProjectDir,
            CalveNiaRepositoryName projectName, bool makeNew, bool templateModeCopy)
        {
            return m_projectDataCopier.CopyFromTemplate(action, sourceProjectDir, projectName, makeNew, templateModeCopy);
        }

        /// <summary>
        /// Asks a new template constructor for a template folder matching the type, spatial
        /// reference and index size; a validation failure shows a warning and returns null instead
        /// of throwing.
        /// </summary>
        public DirectoryInfo GetCreateModelTemplate(Interfaces.ProjectTypes projectType, ISpatialReference mapSpatialReference, float recommendedSpatialIndexSize)
        {
            try
            {
                var templateConstructor = new CalveNiaTemplateConstructor() { ConfigurationManager = ConfigurationManager };
                return templateConstructor.GetCreateModelTemplate(new CalveNiaNewTemplateName()
                {
                    MainSpatialReference = mapSpatialReference,
                    ProjectType = projectType,
                    RecommendedSpatialIndexSize = recommendedSpatialIndexSize
                });
            }
            catch (FogValidationException ex)
            {
                m_appContext.ShowWarningMessage(ex.Message);
                return null;
            }
        }

        public string GetProjectPathInWorkspace(ICalveNiaMetadata projectMetadata)
        {
            // Needs a loaded workspace and metadata that also implements
            // ICalveNiaWorkspaceLocation, since both are used without checks.
            return m_fileSytem.ConstructProjectPath(WorkspaceDir.FullName, (ICalveNiaWorkspaceLocation)projectMetadata);
        }

        /// <summary>
        /// Recording a recent project is best effort: without a user nothing happens, and errors
        /// become a FOGException that is not thrown.
        /// </summary>
        private void AddProjectToRecentProjectsList(ICalveNia project)
        {
            try
            {
                if (ConfigurationManager.CurrentUser != null)
                {
                    IFogRecentProject recentProject = new FogRecentProject(project.MxdFilePath);
                    ConfigurationManager.CurrentUser.RecentProjects.AddProject(recentProject);
                }
            }
            catch (Exception ex)
            {
                FOGException error = new FOGException(Resources.UNABLE_TO_ADD_PROJECT_TO_RECENT_PROJECTS_LIST, ex, true);
            }
        }

        /// <summary>
        /// The button manager is notified before the event is raised; if either throws, the error
        /// is wrapped in a FOGException that is not thrown, and a failing button manager means the
        /// event is not raised.
        /// </summary>
        private void CurrentProjectChanged()
        {
            try
            {
                ConfigurationManager.Extension.ButtonManager.NotifyThatCurrentProjectChanged();
                if (OnCurrentProjectChanged != null)
                {
                    OnCurrentProjectChanged();
                }
            }
            catch (Exception ex)
            {
                FOGException error = new FOGException(Resources.ERROR_IN_ON_CURRENT_PROJECT_CHANAGED, ex);
            }
        }

        /// <summary>
        /// Compares ids of documents as the host reports them: one for any opened document and one
        /// for the document that last held a current project. With "X" registered as the project
        /// document and "Y" then opened, NotAFogOne is true and AFogOne false; registering "X"
        /// again makes AFogOne true.
        /// </summary>
        private class LastAndNewDocumentComparer
        {
            private string m_lastOpenedFogDocumentId;
            private string m_lastOpenedDocumentId;

            public void RegisterAnyOpenedDocument(IDocument document)
            {
                // The id is read through IUID and cast to string.
                m_lastOpenedDocumentId = (string)((IUID)document.ID).Value;
            }

            public void RegisterOpenedFogDocument(IDocument document)
            {
                m_lastOpenedFogDocumentId = (string)((IUID)document.ID).Value;
            }

            public bool IsLastOpenedDocumentNotAFogOne()
            {
                // False until a project document has been registered, so documents opened before
                // any project never clear one.
                return m_lastOpenedFogDocumentId != null && m_lastOpenedDocumentId != m_lastOpenedFogDocumentId;
            }

            public bool IsLastOpenedDocumentAFogOne()
            {
                // False until any document has been registered.
                return m_lastOpenedDocumentId != null && m_lastOpenedDocumentId == m_lastOpenedFogDocumentId;
            }
        }


        /// <summary>
        /// Reacts to host document events: runs a queued undo task once, clears the current project
        /// when another document replaces the project's one, and takes up a project whose .mxd is
        /// opened directly.
        /// </summary>
        private class CurrentProjectInitializerByDocumentEvents
        {
            /// <summary>
            /// Set by SetOnNextDocumentProcessing and consumed by the next new- or open-document
            /// event.
            /// </summary>
            private FogUndoUpdateTask m_onNewDocumentTask;

            public CurrentProjectInitializerByDocumentEvents(CalveNiaRepository repository)
            {
                Repository = repository;
                // References to the repository's private parts are copied once here, so they must
                // already be assigned when the proxy is built.
                InternalStructure = new CalveNiaRepositoryInternalStructure()
                {
                    FileSytem = repository.m_fileSytem,
                    LastDocumentComparer = repository.m_lastDocumentComparer,
                    ProjectList = repository.m_projectList,
                    WorkspaceLocationChecker = repository.WorkspaceLocationChecker
                };
            }

            private CalveNiaRepository Repository { get; set; }

            public ApplicationContext Context { get; set; }
            private CalveNiaRepositoryInternalStructure InternalStructure { get; set; }


            /// <summary>
            /// Reads and writes go through the repository's property, including its license and
            /// update handling.
            /// </summary>
            private ICalveNia CurrentProject
            {
                get { return Repository.CurrentProject; }
                set { Repository.CurrentProject = value; }
            }

            private IFogConfigurationManager ConfigurationManager { get { return Repository.ConfigurationManager; } }

            /// <summary>
            /// With the extension enabled, the list's current project is cleared directly, skipping
            /// license and update steps; errors are shown, and false is returned either way.
            /// </summary>
            public bool OnBeforeCloseDocument()
            {
                if (!IsApplicationEnabled)
                {
                    return false;
                }

                try
                {
                    InternalStructure.ProjectList.CurrentProject = null;
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.ToString());
                }

                return false;
            }

            public void OnNewDocument()
            {
                // The pending task runs before the new document is registered.
                ExecuteOnNewDocumentTask();
                try
                {
                    InternalStructure.LastDocumentComparer.RegisterAnyOpenedDocument(Repository.ConfigurationManager.Application.Document);
                    // The project stops being current only when a project document was seen before
                    // and this document differs from it.
                    if (InternalStructure.LastDocumentComparer.IsLastOpenedDocumentNotAFogOne()
                        && CurrentProject != null)
                    {
                        CurrentProject = null;
                    }
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.ToString());
                }
            }

            public void OnOpenDocument()
            {
                // Same first steps as OnNewDocument.
                ExecuteOnNewDocumentTask();
                try
                {
                    InternalStructure.LastDocumentComparer.RegisterAnyOpenedDocument(ConfigurationManager.Application.Document);
                    if (InternalStructure.LastDocumentComparer.IsLastOpenedDocumentNotAFogOne() 
                        && CurrentProject != null)
                    {
                        CurrentProject = null;
                    }
                    // With the extension enabled, a project document opened this way is taken up
                    // as the current project.
                    if (IsApplicationEnabled)
                    {
                        InitializeWithNewlyOpenedProject();
                    }
                }
                catch(UnknownProjectTypeException ex)
                {
                    // Unknown engine types are only traced, so opening an .mxd with unrecognized
                    // metadata shows no error.
                    Trace.WriteLine(ex);
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.ToString());
                }
            }

            private void ExecuteOnNewDocumentTask()
            {
                // The task runs at most once: it is cleared after running, whether it succeeded or
                // failed. Critical update failures show only their message, other errors their
                // full text.
                try
                {
                    if (m_onNewDocumentTask != null)
                    {
                        m_onNewDocumentTask.Execute(Context);
                    }
                }
                catch (CalveNiaUpdateCriticalException ex)
                {
                    Context.ShowErrorMessage(ex.Message);
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.ToString());
                }

                m_onNewDocumentTask = null;
            }

            private void InitializeWithNewlyOpenedProject()
            {
                try
                {
                    // Works on the configured current .mxd; a folder that fails the consistency
                    // check is not treated as a project and is ignored.
                    string projectMxdFile = ConfigurationManager.CurrentMxdFile;
                    // at first, let's find whether we're dealing with CalveNia at all
                    if (!InternalStructure.FileSytem.IsProjectDirectoryStructureConsistent(projectMxdFile))
                    {
                        return;
                    }

                    // Without a logged-on user the full logon runs with this document when
                    // CreateProjectObject yields a project; it throws for unknown engine types and
                    // gives null when this .mxd is already current.
                    if (ConfigurationManager.CurrentUser == null)
                    {
                        ICalveNia project = Repository.CreateProjectObject(projectMxdFile);
                        if (project != null)
                        {
                            Repository.LogonWithCurrentDocument();
                        }
                        return;
                    }

                    // We need to open project in Toc only in case the project is not already opened
                    if (!IsCurrentProjectOpenedInToc)
                    {
                        // Runs only when the project is not already the opened one. In workspace
                        // mode a project outside the workspace asks whether to continue: No leaves
                        // it unloaded, Yes leaves workspace mode and saves that choice in the
                        // user's logon settings, ignoring any save error.
                        ICalveNia project = Repository.CreateProjectObject(projectMxdFile);
                        if (Repository.IsWorkspace &&
                            !InternalStructure.WorkspaceLocationChecker.IsMxdInWorkspace(projectMxdFile, Repository.WorkspaceDir.FullName))
                        {
                            DialogResult result = Context.ShowMessage(
                                Resources.CANT_OPEN_PROJECT_IN_WORKSPACE_MODE,
                                Resources.QUESTION_CAPTION,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.No)
                            {
                                return;
                            }

                            Repository.IsWorkspace = false;
                            try
                            {
                                ConfigurationManager.CurrentUser.SetValue("Logon dialog", "Use workspace",
                                                                          Repository.IsWorkspace);
                                ConfigurationManager.CurrentUser.SaveSettings();
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }

                        // The project is added and then looked up by path before being assigned
                        // through the repository.
                        Repository.AddProject(project);
                        CurrentProject = Repository.GetProject(projectMxdFile);
                    }
                }
                catch (UnknownProjectTypeException)
                {
                    // Unknown engine types pass through so OnOpenDocument can trace them; others
                    // are wrapped with the open-document error.
                    throw;
                }
                catch (Exception ex)
                {
                    throw new Exception(Resources.ERROR_IN_ON_OPEN_DOCUMENT, ex);
                }
            }


            /// <summary>
            /// False when the configuration manager or its extension is missing, not only when the
            /// extension is disabled.
            /// </summary>
            private bool IsApplicationEnabled
            {
                get
                {
                    IFogConfigurationManager configurationManager = ConfigurationManager;
                    return configurationManager != null && configurationManager.Extension != null
                           && configurationManager.Extension.Enabled;
                }
            }

            /// <summary>
            /// True when the current project's .mxd equals the configured current file exactly; any
            /// error while reading them gives false.
            /// </summary>
            private bool IsCurrentProjectOpenedInToc
            {
                get
                {
                    try
                    {
                        if (CurrentProject != null)
                        {
                            return CurrentProject.MxdFilePath == ConfigurationManager.CurrentMxdFile;
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                    return false;
                }
            }

            /// <summary>
            /// Replaces any earlier pending task, so only the latest one runs.
            /// </summary>
            public void SetOnNextDocumentProcessing(FogUndoUpdateTask task)
            {
                m_onNewDocumentTask = task;
            }
        }



        /// <summary>
        /// Bundle of repository parts handed to the document-event proxy.
        /// </summary>
        class CalveNiaRepositoryInternalStructure
        {
            public IFOGFileSystem FileSytem { get; set; }
            public CalveNiaList ProjectList { get; set; }
            public LastAndNewDocumentComparer LastDocumentComparer { get; set; }
            public IWorkspaceLocationValidator WorkspaceLocationChecker { get; set; }
        }

        class WorkspaceLocationValidator : IWorkspaceLocationValidator
        {
            public IFogConfigurationManager ConfigurationManager { get; set; }

            /// <summary>
            /// True only when the .mxd lies below the root in a city folder's model catalogue,
            /// inside a model folder that has a sub folder named like the .mxd's parent folder; the
            /// tests are case-insensitive text prefixes. For
            /// R\City\&lt;catalogue&gt;\Model\Map\a.mxd the parent name is Map, Model contains Map,
            /// and the result is true.
            /// </summary>
            public bool IsMxdInWorkspace(string mxdFileName, string myPCPath)
            {
                // A missing file or root gives false before any scanning.
                if (!File.Exists(mxdFileName) || !Directory.Exists(myPCPath))
                {
                    return false;
                }

                if (mxdFileName.StartsWith(myPCPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Name of the folder directly holding the .mxd.
                    string mapFolder = Path.GetFileName(Path.GetDirectoryName(mxdFileName));
                    foreach (string cityDir in Directory.GetDirectories(myPCPath))
                    {
                        // The catalogue folder name comes from the configured repository
                        // description.
                        string modelCatalogueDir = Path.Combine(
                            cityDir, ConfigurationManager.RepositoryDescription.ModelCatalogueFolderName);
                        if (!Directory.Exists(modelCatalogueDir))
                        {
                            // Cities without that catalogue are skipped.
                            continue;
                        }

                        if (mxdFileName.StartsWith(modelCatalogueDir, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (string modelDir in Directory.GetDirectories(modelCatalogueDir))
                            {
                                if (mxdFileName.StartsWith(modelDir, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // The pattern is the folder name itself, so only a sub folder
                                    // with that name at the top level of the model folder counts.
                                    string[] dirs = Directory.GetDirectories(modelDir, mapFolder,
                                        SearchOption.TopDirectoryOnly);
                                    if (dirs.Length > 0)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when no city, catalogue and model folder combination matched.
                return false;
            }
        }

        #endregion Methods
        #endregion Private
    }
    #endregion Private
}
