namespace FOG.Project.ProjectManagement
{
    using System;
    using System.Linq;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects.PocoParameters;

    /// <summary>
    /// Provides data and operations required for <see cref="FogLogonWorkflow"/>.
    /// </summary>
    internal class FogLogonUserSettingsAdapter : PocoParameterBuffer
    {
        internal const string DIALOG_ID = "Logon dialog";
        internal const string USE_WORKSPACE = "Use workspace";
        internal const string SINGLE_USER = "Single User";
        internal const string MULTI_USER = "Multi User";
        internal const string MY_PC = "MyPC path";
        internal const string SERVER = "Server path";
        internal const string EXTERNAL = "External path";
        internal const string OPEN_PROJECT_GROUP = "Open project group";
        internal const string OPEN_PROJECT = "Open project";
        internal const string OPEN_WORKSPACE = "Open workspace";
        internal const string OPEN_RECENT_PROJECT = "Open recent project";
        /// <summary>
        /// The stored key is the same as OPEN_RECENT_PROJECT, so Save writes the CreateNew flag
        /// over the Recent flag under one setting name.
        /// </summary>
        internal const string CREATE_NEW_PROJECT = "Open recent project";
        internal const string USER = "User";
        internal const string IS_AUTO_LOGON = "Is Automatic Logon";
        private bool m_isLoading;
        private bool m_isWorkspaceSessionSwitchProhibited;
        private string m_userName;
        private string m_myPcPath;
        private string m_serverPath;
        private string m_externalPath;
        private bool m_isWorkspaceSession;
        private bool m_isSingleUserSession;
        private bool m_shouldOpenProjectOnLogon;
        private CalveNiaOpeningOnLogonWay m_openingOnLogonWay;
        private bool m_isServerPathValid;
        private IFogRecentProject[] m_recentProjects;
        private string m_selectedProjectPathInList;
        private bool m_isAutomatedLogon;

        /// <summary>
        /// Initializes a new instance of the <see cref="FogLogonUserSettingsAdapter" /> class.
        /// </summary>
        public FogLogonUserSettingsAdapter()
        {
            OpeningOnLogonWay = CalveNiaOpeningOnLogonWay.Recent;
        }

        /// <summary>
        /// Gets or sets the fogfile manager.
        /// </summary>
        public IFogConfigurationManager ConfigurationManager { get; set; }

        /// <summary>
        /// Gets or sets FOG workspace location validator.
        /// </summary>
        public IWorkspaceLocationValidator WorkspaceLocationValidator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether current session is invoked by external mxd
        /// (Save mxd document, exit, invoke FOG on it again).
        /// </summary>
        public bool IsSessionInvokedByExternalMxd { get; set; }

        /// <summary>
        /// Gets a value indicating whether FOG workspace session(s) switch is prohibited.
        /// </summary>
        public bool IsWorkspaceSessionSwitchProhibited
        {
            get { return m_isWorkspaceSessionSwitchProhibited; }

            private set
            {
                SetPropertyValue(value, () => IsWorkspaceSessionSwitchProhibited, v => m_isWorkspaceSessionSwitchProhibited = v);
            }
        }

        /// <summary>
        /// Gets or sets mandatory user name.
        /// </summary>
        public string UserName
        {
            get { return m_userName; }

            set
            {
                // Switching users saves the previous user's settings before the field changes, and
                // then loads the new user's settings. Setting the same name again does nothing.
                SetPropertyValue(value, () => UserName, v =>
                {
                    if (m_userName == value)
                    {
                        return;
                    }

                    // With no previous user there is nothing to save. Save would throw on an empty
                    // name anyway.
                    if (!string.IsNullOrEmpty(m_userName))
                    {
                        this.Save();
                    }

                    m_userName = value;

                    // Clearing the name to null or empty leaves every other property as it was
                    // instead of loading.
                    if (!string.IsNullOrEmpty(m_userName))
                    {
                        this.Load();
                    }
                });
            }
        }

        /// <summary>
        /// Gets or sets a path to a user's local drive.
        /// </summary>
        public string MyPcPath
        {
            get
            {
                return m_myPcPath;
            }

            set
            {
                SetPropertyValue(value, () => MyPcPath, v =>
                {
                    if (m_myPcPath == value)
                    {
                        return;
                    }

                    m_myPcPath = value;

                    // While Load runs, the recent list is not rebuilt here because Load rebuilds
                    // it itself once the paths are set.
                    if (!string.IsNullOrEmpty(UserName) && !m_isLoading)
                    {
                        var currentUser = ConfigurationManager.GetUser(UserName);

                        // An unknown user skips the revalidation below, so IsServerPathValid can
                        // stay stale until another path changes.
                        if (currentUser == null)
                        {
                            return;
                        }

                        // The recent list only shows projects under MyPcPath, so changing the path
                        // has to filter the list again.
                        PopulateRecentProjectsList(currentUser);
                    }

                    ValidateServerPath();
                });
            }
        }

        /// <summary>
        /// Gets or sets a path to the internal (Server) repository.
        /// </summary>
        public string ServerPath
        {
            get { return m_serverPath; }

            set
            {
                SetPropertyValue(value, () => ServerPath, v =>
                {
                    m_serverPath = v;

                    ValidateServerPath();
                });
            }
        }

        /// <summary>
        /// Gets or sets a path to the external repository.
        /// </summary>
        public string ExternalPath
        {
            get { return m_externalPath; }

            set
            {
                SetPropertyValue(value, () => ExternalPath, v =>
                {
                    m_externalPath = v;

                    ValidateServerPath();
                });
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether user needs to start FOG workspace session.
        /// </summary>
        public bool IsWorkspaceSession
        {
            get
            {
                return m_isWorkspaceSession;
            }

            set
            {
                SetPropertyValue(value, () => IsWorkspaceSession, v =>
                {
                    m_isWorkspaceSession = v;
                    ResetServerPathIfInvalid();
                });
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether user needs to start FOG single user session.
        /// </summary>
        public bool IsSingleUserSession
        {
            get
            {
                return m_isSingleUserSession;
            }

            set
            {
                SetPropertyValue(value, () => IsSingleUserSession, v =>
                {
                    m_isSingleUserSession = v;
                    ResetServerPathIfInvalid();
                });
            }
        }

        /// <summary>
        /// Gets a value indicating whether user needs to start FOG multiple user session.
        /// </summary>
        public bool IsMultipleUserSession
        {
            get { return !IsSingleUserSession; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether project will be configured to be opened on logon.
        /// </summary>
        public bool ShouldOpenProjectOnLogon
        {
            get { return m_shouldOpenProjectOnLogon; }

            set
            {
                SetPropertyValue(value, () => ShouldOpenProjectOnLogon, v => m_shouldOpenProjectOnLogon = v);
            }
        }

        /// <summary>
        /// Gets or sets way of opening project on logon.
        /// </summary>
        public CalveNiaOpeningOnLogonWay OpeningOnLogonWay
        {
            get
            {
                return m_openingOnLogonWay;
            }

            set
            {
                SetPropertyValue(value, () => OpeningOnLogonWay, v => m_openingOnLogonWay = v);
            }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="ServerPath"/> is a valid repository location that can
        /// be used to read projects from and store projects to.
        /// </summary>
        public bool IsServerPathValid
        {
            get
            {
                return m_isServerPathValid;
            }

            private set
            {
                SetPropertyValue(value, () => IsServerPathValid, v => m_isServerPathValid = v);
            }
        }

        /// <summary>
        /// Gets the list of projects recently opened by the user.
        /// </summary>
        public IFogRecentProject[] RecentProjects
        {
            get { return m_recentProjects; }

            private set
            {
                SetPropertyValue(value, () => RecentProjects, v => m_recentProjects = v);
            }
        }

        /// <summary>
        /// Gets or sets the selected mxd path in "Mxd list" UI-element.
        /// </summary>
        /// <remarks>Global projects are recorded as they are.
        /// For non-global projects only path to their mxd files are recorded.
        /// GDB or Diary.txt paths are not recorded cause they are
        /// always located in different files in the same folder as the mxd file.</remarks>
        public string SelectedProjectPathInList
        {
            get
            {
                return m_selectedProjectPathInList;
            }

            set
            {
                SetPropertyValue(value, () => SelectedProjectPathInList, v => m_selectedProjectPathInList = v);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether user is logged in automatically.
        /// </summary>
        public bool IsAutomatedLogon
        {
            get
            {
                return m_isAutomatedLogon;
            }

            set
            {
                SetPropertyValue(value, () => IsAutomatedLogon, v => m_isAutomatedLogon = v);
            }
        }

        /// <summary>
        /// Loads logon user settings from user settings in FOG environment xml file.
        /// </summary>
        public void Load()
        {
            // This flag stays set through the path setters below and is cleared in finally, even
            // when validation throws.
            m_isLoading = true;

            try
            {
                ValidateLoad();

                var currentUser = this.ConfigurationManager.GetUser(UserName);

                if (currentUser == null)
                {
                    return;
                }

                // A missing or unparsable auto-logon value counts as false.
                IsAutomatedLogon = currentUser.GetNullableTypedValue<bool>(DIALOG_ID, IS_AUTO_LOGON) ?? false;

                // MyPcPath is set before ServerPath so that ServerPath validation compares against
                // the loaded local path.
                this.MyPcPath = currentUser.GetValue(DIALOG_ID, MY_PC, string.Empty);
                this.ServerPath = currentUser.GetValue(DIALOG_ID, SERVER, string.Empty);
                this.ExternalPath = currentUser.GetValue(DIALOG_ID, EXTERNAL, string.Empty);

                // Load always starts a non-workspace single-user session, whatever was saved
                // before. Save writes those flags but Load never reads them back.
                IsWorkspaceSessionSwitchProhibited = true;
                IsWorkspaceSession = false;

                // Setting the session flags runs ResetServerPathIfInvalid. Outside a multi-user
                // workspace session this clears a ServerPath that equals MyPcPath or ExternalPath.
                IsSingleUserSession = true;

                // This must run before SelectOpenExistingProjectWay, which reads
                // RecentProjects.Length.
                PopulateRecentProjectsList(currentUser);

                SelectOpenExistingProjectWay(currentUser);

                this.ShouldOpenProjectOnLogon = currentUser.GetValue(DIALOG_ID, OPEN_PROJECT_GROUP, false);
            }
            finally
            {
                m_isLoading = false;
            }
        }

        /// <summary>
        /// A null project list becomes an empty array, so RecentProjects is never null after this
        /// call. A null MyPcPath would make StartsWith throw.
        /// </summary>
        private void PopulateRecentProjectsList(IFogUser user)
        {
            IFogRecentProject[] allProjects = user.RecentProjects.GetAllProjects() ?? new IFogRecentProject[0];

            // The prefix match ignores case, so "C:\Data" keeps "c:\data\p\p.mxd". A MyPcPath of
            // "" keeps every project that exists.
            RecentProjects = allProjects
                .Where(p => p.Exists && p.MxdFilePath.StartsWith(MyPcPath, StringComparison.CurrentCultureIgnoreCase))
                .ToArray();
        }

        private void SelectOpenExistingProjectWay(IFogUser user)
        {
            bool openingRecent = user.GetValue(DIALOG_ID, OPEN_RECENT_PROJECT, false);
            // With no recent projects, the project list cannot be used and a fallback is chosen.
            bool canNotOpenRecent = RecentProjects.Length == 0;

            if (IsWorkspaceSession)
            {
                // In a workspace session, the project list is used only when "open recent" was
                // saved and the list is non-empty. Otherwise the way is FromWorkspace.
                OpeningOnLogonWay = !openingRecent || canNotOpenRecent ? CalveNiaOpeningOnLogonWay.FromWorkspace : CalveNiaOpeningOnLogonWay.FromProjectList;
            }
            else
            {
                // Outside a workspace the test is inverted: the saved "open recent" flag or an
                // empty list gives CreateNew.
                OpeningOnLogonWay = openingRecent || canNotOpenRecent ? CalveNiaOpeningOnLogonWay.CreateNew : CalveNiaOpeningOnLogonWay.FromProjectList;
            }
        }

        private void ValidateLoad()
        {
            if (ConfigurationManager == null)
            {
                throw new InvalidOperationException("ConfigurationManager is null");
            }

            if (WorkspaceLocationValidator == null)
            {
                throw new InvalidOperationException("WorkspaceLocationValidator is null");
            }

            if (string.IsNullOrEmpty(this.UserName))
            {
                throw new InvalidOperationException("UserName is null or empty");
            }
        }

        /// <summary>
        /// Stores logon user settings to the user found by <see cref="UserName"/> in FOG environment xml file.
        /// </summary>
        public void Save()
        {
            ValidateSave();

            var currentUser = this.ConfigurationManager.GetUser(UserName);

            if (currentUser == null)
            {
                return;
            }

            // MULTI_USER is always written as the negation of SINGLE_USER. Only one flag is really
            // independent.
            currentUser.SetValue(DIALOG_ID, USE_WORKSPACE, IsWorkspaceSession);
            currentUser.SetValue(DIALOG_ID, SINGLE_USER, IsSingleUserSession);
            currentUser.SetValue(DIALOG_ID, MULTI_USER, !IsSingleUserSession);
            currentUser.SetValue(DIALOG_ID, OPEN_PROJECT_GROUP, ShouldOpenProjectOnLogon);

            // Exactly one of the four "open" flags is true for the current way, apart from the key
            // shared by Recent and CreateNew.
            currentUser.SetValue(DIALOG_ID, OPEN_PROJECT, OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.FromProjectList);
            currentUser.SetValue(DIALOG_ID, OPEN_WORKSPACE, OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.FromWorkspace);
            currentUser.SetValue(DIALOG_ID, OPEN_RECENT_PROJECT, OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.Recent);
            currentUser.SetValue(DIALOG_ID, CREATE_NEW_PROJECT, OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.CreateNew);

            currentUser.SetValue(DIALOG_ID, MY_PC, MyPcPath);
            currentUser.SetValue(DIALOG_ID, SERVER, ServerPath);
            currentUser.SetValue(DIALOG_ID, EXTERNAL, ExternalPath);

            currentUser.SetTypedValue(DIALOG_ID, IS_AUTO_LOGON, IsAutomatedLogon);

            // The settings are persisted before "Last User" is recorded. The automatic logon on
            // the next start reads that global property.
            currentUser.SaveSettings();

            ConfigurationManager.GlobalProperties.Set("Last User", UserName);
        }

        private void ValidateSave()
        {
            if (ConfigurationManager == null)
            {
                throw new InvalidOperationException("ConfigurationManager is null");
            }

            if (string.IsNullOrEmpty(UserName))
            {
                throw new InvalidOperationException("UserName is null or empty");
            }
        }

        /// <summary>
        /// Checks if all needed settings are specified to logon.
        /// </summary>
        /// <returns>True if logon is possible with the current setting.</returns>
        public bool AreSettingsEnoughForLogon()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                return false;
            }

            // A non-workspace session needs only a user name.
            if (!IsWorkspaceSession)
            {
                return true;
            }

            if (string.IsNullOrEmpty(MyPcPath))
            {
                return false;
            }

            if (IsSingleUserSession)
            {
                return true;
            }

            // A multi-user workspace session also needs a server path that is set and differs from
            // the local and external paths.
            return !string.IsNullOrEmpty(ServerPath) && IsServerPathValid;
        }

        private void ValidateServerPath()
        {
            // An empty server path counts as valid. Comparison is exact and case-sensitive, so
            // "C:\a" and "c:\a" count as different.
            IsServerPathValid = string.IsNullOrEmpty(ServerPath) || (ServerPath != MyPcPath && ServerPath != ExternalPath);
        }

        private void ResetServerPathIfInvalid()
        {
            if (!IsServerPathValid)
            {
                // A multi-user workspace session keeps an invalid server path so the user can
                // correct it. AreSettingsEnoughForLogon still refuses it.
                if (IsWorkspaceSession && !IsSingleUserSession)
                {
                    return;
                }

                // Through the ServerPath setter this revalidates, and a null path becomes valid.
                ServerPath = null;
            }
        }
    }
}
