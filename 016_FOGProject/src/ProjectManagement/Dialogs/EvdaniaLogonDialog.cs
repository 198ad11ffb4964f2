/*
 * Presents a logon dialog that builds a FogLogonUserSettingsAdapter from the repository and shares
 * one mediator between userNameControl and openProjectControl. When a settings property changes,
 * the mediator updates the controls bound to that property, and the recent-project list and OK
 * button are refreshed. The showMxdPath flag chooses between a fixed, shortened layout and a
 * sizable one. OnLoad passes the workspace validator to the settings, loads the user settings and
 * disables the project group in some cases. OK saves the settings and closes with OK; Cancel
 * removes the users listed by userNameControl.NewUserNames and closes with Cancel.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;
using SystemFonts = System.Drawing.SystemFonts;

namespace FOG.Project.ProjectManagement.Dialogs
{
    /// <summary>
    /// Класс представляет диалог входа пользователя в систему.
    /// </summary>
    internal partial class EvdaniaLogonDialog : LogonDialogBase
    {
        /// <summary>
        /// Supplies the ConfigurationManager that OnLoad checks for a current user and that Cancel
        /// uses to remove user names.
        /// </summary>
        private readonly ICalveNiaRepository m_projectRepository;
        /// <summary>
        /// Shared by both child controls, so a value entered in one control can reach the other
        /// through the settings' property notifications.
        /// </summary>
        private readonly FogDataItemControlMediator<FogLogonUserSettingsAdapter> m_mediator;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EvdaniaLogonDialog"/>.
        /// </summary>
        /// <param name="repository">
        /// Репозиторий проекта.
        /// </param>
        /// <param name="showMxdPath">
        /// Показывает путь к карте mxd.
        /// </param>
        public EvdaniaLogonDialog(ICalveNiaRepository repository, bool showMxdPath)
        {
            // Must run first, because every following line uses controls that the designer code
            // creates.
            InitializeComponent();

            userNameControl.ProjectRepository = repository;
            LogonSessionSettings = new FogLogonUserSettingsAdapter
            {
                ConfigurationManager = repository.ConfigurationManager,
                IsSessionInvokedByExternalMxd = showMxdPath
            };
            LogonSessionSettings.IsWorkspaceSession = false;

            this.m_projectRepository = repository;
            this.DialogHelpCode = FogHelpCodes.BaseHelpCode_AddDb;

            m_mediator = new FogDataItemControlMediator<FogLogonUserSettingsAdapter>();

            userNameControl.Mediator = m_mediator;
            openProjectControl.Mediator = m_mediator;
            openProjectControl.ProjectRepository = this.m_projectRepository;

            // The handler forwards only the changed property's name, so the mediator updates just
            // the controls tied to that property before the list and button are refreshed.
            LogonSessionSettings.PropertyChanged += (sender, args) =>
                {
                    m_mediator.UpdateControlValuesForProperty(args.PropertyName);

                    UpdateRecentProjectsListControl();
                    UpdateOkButtonState();
                };
            try
            {
                // Read before ShowMxdPath is assigned, because that assignment can change the
                // control's height and the difference is needed below.
                int initialHeight = this.openProjectControl.Height;
                this.openProjectControl.ShowMxdPath = showMxdPath;

                if (showMxdPath)
                {
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;

                    // The form loses the height that openProjectControl gives up once ShowMxdPath
                    // is assigned, and the resulting height is also the minimum.
                    int fixedHeightDiff = this.Height - (initialHeight - this.openProjectControl.Height);
                    // Example: a form 400 high whose control shrinks from 200 to 150 gets 400 − 50
                    // = 350 as both its minimum and its current height.
                    this.MinimumSize = new System.Drawing.Size(this.Width, fixedHeightDiff);
                    this.Height = fixedHeightDiff;
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }

                LoadLogo();
                UpdateTitle();
            }
            catch (Exception)
            {
                // Any failure in layout, logo or title loading falls back to a sizable border and
                // the control's exception style, and the constructor does not rethrow.
                this.FormBorderStyle = FormBorderStyle.Sizable;
                openProjectControl.SetExceptionStyle();
            }
        }

        /// <summary>
        /// Валидатор проекта ГИС.
        /// </summary>
        public IWorkspaceLocationValidator WorkspaceLocationValidator { get; set; }

        #region Оформление

        /// <summary>
        /// Загружает иконку ГИС.
        /// </summary>
        private void LoadLogo()
        {
            // Sets the UI culture of the current thread, so the resource lookups that follow on
            // this thread, here and in UpdateTitle, use the culture that FogCultureProvider
            // returns.
            System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();

            var evdaniaLogo = Resources.FOG_LOGO;
            // Assigns one image to all three picture properties, replacing the STANDARDLOGO that
            // the designer code sets.
            this.logoPicture.ErrorImage = this.logoPicture.InitialImage = this.logoPicture.Image = evdaniaLogo;
        }

        /// <summary>
        /// Обновляет текст заголовка окна.
        /// </summary>
        private void UpdateTitle()
        {
            Text = String.Format(Resources.LOGON_DIALOG_TEXT_TEMPLATE, Fog.Application.AbstractApplicationDescription.ApplicationName);
        }
        #endregion

        /// <summary>
        /// Устанавливает доступность всех контроллов.
        /// </summary>
        /// <param name="enabled">Если true, то доступны.</param>
        public override void SetAllControlsEnabledState(bool enabled)
        {
            // Only the project group is toggled, whatever the method name says; the user-name
            // control keeps its state.
            this.openProjectControl.OpenProjectGroup.Enabled = enabled;

            this.openProjectControl.ResizeProjectList();
        }

        /// <summary>
        /// Обновляет состояние кнопки ok.
        /// </summary>
        private void UpdateOkButtonState()
        {
            this.okButton.Enabled = LogonSessionSettings.AreSettingsEnoughForLogon();

            // Focus moves only while the recent-project list is disabled; otherwise the user's
            // current focus is left alone.
            if (!this.openProjectControl.RecentProjectList.Enabled)
            {
                if (okButton.Enabled)
                {
                    this.okButton.Select();
                }
                else
                {
                    this.cancelButton.Select();
                }
            }
            
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // The base call sits inside the try, so its exceptions are also reported instead
                // of escaping the load.
                base.OnLoad(e);

                // Copied here rather than in the constructor, because the caller can only set this
                // property after construction.
                this.LogonSessionSettings.WorkspaceLocationValidator = WorkspaceLocationValidator;

                try
                {
                    this.userNameControl.LoadSettings(LogonSessionSettings);
                    // The group is disabled when no user name was loaded, or when the
                    // configuration manager already has a current user.
                    if (string.IsNullOrEmpty(LogonSessionSettings.UserName) || m_projectRepository.ConfigurationManager.CurrentUser != null)
                    {
                        SetAllControlsEnabledState(false);
                    }
                }
                catch (Exception ex)
                {
                    // A settings load failure disables the group and reports the error, but
                    // loading continues so the list and button still get refreshed.
                    SetAllControlsEnabledState(false);
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                }

                this.UpdateRecentProjectsListControl();
                this.UpdateOkButtonState();
                this.openProjectControl.UpdateWorkspaceDependentControls(false);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Обновляет элемент управления спискома недавних проектов.
        /// </summary>
        private void UpdateRecentProjectsListControl()
        {
            openProjectControl.UpdateRecentProjectsListControl();

            if (openProjectControl.RecentProjectList.Enabled)
            {
                return;
            }

            // Uses the same focus rule as UpdateOkButtonState: OK when logon is possible, Cancel
            // otherwise.
            if (LogonSessionSettings.AreSettingsEnoughForLogon())
            {
                okButton.Select();
            }
            else
            {
                cancelButton.Select();
            }
        }

        #region Обработка View событий

        /// <summary>
        /// Обработка события изменения размера окна
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The guard skips the list resize while the field is still unassigned.
            if (openProjectControl != null)
            {
                openProjectControl.ResizeProjectList();
            }
        }

        /// <summary>
        /// Производит нажатие кнопки Ок.
        /// </summary>
        public override void PerformOkClick()
        {
            // Does nothing while OK is disabled, so a programmatic click cannot skip the
            // AreSettingsEnoughForLogon check.
            if (okButton.Enabled)
            {
                okButton.PerformClick();
            }
        }

        /// <summary>
        /// Обработчик события нажатия кнопки Ок.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                LogonSessionSettings.IsAutomatedLogon = false;
                LogonSessionSettings.Save();

                // The designer code gives okButton a DialogResult of None, so OK is set only after
                // Save succeeds; a failing Save reports the error and leaves the dialog open.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Обработчик события нажатия кнопки Отмена.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The first removal that fails throws and stops the loop, so the remaining names
                // stay in the configuration.
                foreach (string userName in userNameControl.NewUserNames)
                {
                    try
                    {
                        m_projectRepository.ConfigurationManager.RemoveUser(userName);
                    }
                    catch (Exception ex)
                    {
                        // A null name gets a generic message without the inner exception;
                        // otherwise the name is appended and the failure is wrapped.
                        if (userName != null)
                        {
                            throw new CalveNiaManagementException(
                                FOG.Common.Properties.Resources.LOGIN_CANT_REMOVE_USER + " '" + userName + "'", ex);
                        }
                        throw new CalveNiaManagementException(FOG.Common.Properties.Resources.LOGON_NO_USERNAME_TO_REMOVE);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }

            // Runs after the outer catch, so the dialog closes with Cancel even when a removal
            // failed.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Обработчик события нажатия кнопки Помощь.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        #endregion
    }
}
