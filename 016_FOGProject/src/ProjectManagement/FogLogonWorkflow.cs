namespace FOG.Project.ProjectManagement
{
    using System;
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.ProjectManagement.Dialogs;

    /// <summary>
    /// Contains logic of choosing and setting configuration for a logon.
    /// </summary>
    /// <remarks>The class aggregates operations triggered by some app events
    /// either implements them itself or delegate them to the implementation object.</remarks>
    internal class FogLogonWorkflow
    {
        /// <summary>
        /// Handles a request to load the projects chosen at logon.
        /// </summary>
        /// <param name="sender">The logon workflow.</param>
        /// <param name="logonSessionSettings">The chosen logon settings.</param>
        /// <returns><c>true</c> if the projects were loaded; otherwise, <c>false</c>.</returns>
        public delegate bool TryLoadProjectsHandler(object sender, FogLogonUserSettingsAdapter logonSessionSettings);

        /// <summary>
        /// CalveNia repository.
        /// </summary>
        public ICalveNiaRepository ProjectRepository { get; set; }

        /// <summary>
        /// Provides checking if an external repository location can be considered as a CalveNia's location.
        /// </summary>
        public IWorkspaceLocationValidator WorkspaceLocationChecker { get; set; }

        /// <summary>
        /// Gets or sets the application context.
        /// </summary>
        public FOG.Common.ApplicationContext Context { get; set; }

        private IFogConfigurationManager ConfigurationManager
        {
            get
            {
                return ProjectRepository.ConfigurationManager;
            }
        }

        private IFogApplication FogApplication
        {
            get
            {
                return ConfigurationManager.Extension.FogApplication;
            }
        }

        /// <summary>
        /// Occurs when the application shall load the required projects.
        /// </summary>
        public event TryLoadProjectsHandler TryLoadProjects;

        private bool OnTryLoadProjects(FogLogonUserSettingsAdapter logonSessionSettings)
        {
            var hasHandler = (TryLoadProjects);

            // With no subscriber, loading counts as successful, so Logon does not loop.
            return hasHandler == null || hasHandler(this, logonSessionSettings);
        }

        /// <summary>
        /// Does complete logon: edits logon settings and loads the chosen projects.
        /// </summary>
        /// <returns><c>true</c> if logon was successful; otherwise, <c>false</c>.</returns>
        public bool Logon(bool showWithCurrentMxd)
        {
            try
            {
                FogLogonUserSettingsAdapter logonSessionSettings;
                bool isFirstPass = true;

                do
                {
                    // The first pass tries the automatic logon first, later passes use the dialog,
                    // until project loading succeeds or the user cancels.
                    logonSessionSettings = isFirstPass
                        ? EditLogonSettings(showWithCurrentMxd)
                        : EditLogonSettingsViaDialog(showWithCurrentMxd);
                    isFirstPass = false;

                    if (logonSessionSettings == null)
                    {
                        return true; // logon canceled, no need to show error message
                    }

                    var userName = logonSessionSettings.UserName;
                    // An unknown user name ends logon silently with success, as a cancel does.
                    var userNameIsSet = ConfigurationManager.SetCurrentUserByName(userName);

                    if (!userNameIsSet)
                    {
                        return true; // logon canceled, no need to show error message
                    }

                    // OnLogon runs on every pass before the loading attempt, so a failed load
                    // followed by a retry raises it again.
                    FogApplication.OnLogon();
                }
                while (!OnTryLoadProjects(logonSessionSettings));
            }
            catch (Exception exception)
            {
                // Any exception ends the retry loop. It is shown in full, stack trace included,
                // and Logon returns false.
                Context.ShowErrorMessage(exception.ToString());

                return false;
            }

            return true;
        }

        private FogLogonUserSettingsAdapter EditLogonSettings(bool showWithCurrentMxd)
        {
            return TryLogonAutomatically(showWithCurrentMxd) ??
                EditLogonSettingsViaDialog(showWithCurrentMxd);
        }

        private FogLogonUserSettingsAdapter TryLogonAutomatically(bool showWithCurrentMxd)
        {
            // A missing or non-string "Last User" falls through to the dialog.
            string lastUser = ConfigurationManager.GlobalProperties.Get("Last User") as string;

            if (!string.IsNullOrEmpty(lastUser))
            {
                // UserName is assigned last in the initializer because its setter calls Load,
                // which needs ConfigurationManager and the validator already set.
                var buffer = new FogLogonUserSettingsAdapter
                {
                    ConfigurationManager = ConfigurationManager,
                    WorkspaceLocationValidator = WorkspaceLocationChecker,
                    IsSessionInvokedByExternalMxd = showWithCurrentMxd,
                    UserName = lastUser
                };

                // Automatic logon only happens when the session was started from an external mxd
                // and the user enabled it. It always opens the recent project.
                if (showWithCurrentMxd && buffer.IsAutomatedLogon)
                {
                    buffer.ShouldOpenProjectOnLogon = true;
                    buffer.OpeningOnLogonWay = CalveNiaOpeningOnLogonWay.Recent;

                    return buffer;
                }
            }

            return null;
        }

        private FogLogonUserSettingsAdapter EditLogonSettingsViaDialog(bool showWithCurrentMxd)
        {
            var logonDialog = new EvdaniaLogonDialog(ProjectRepository, showWithCurrentMxd)
            {
                WorkspaceLocationValidator = WorkspaceLocationChecker
            };

            try
            {
                const DialogResult UserPushedOkButton = DialogResult.OK;

                if (logonDialog.ShowDialog(this.Context.ApplicationWnd) != UserPushedOkButton)
                {
                    return null; // logon canceled, no need to show error message
                }

                var logonSessionSettings = logonDialog.LogonSessionSettings;

                return logonSessionSettings;
            }
            finally
            {
                // The dialog is disposed on every path, cancel included. The returned settings
                // object is read before that.
                if (logonDialog != null)
                {
                    logonDialog.Dispose();
                }
            }
        }
    }
}
