/*
 * A user control for picking the logon user name from a drop-down list and creating new users.
 * LoadSettings fills the list from ConfigurationManager, picks an initial name, hands the settings
 * to the mediator and locks the controls when a current user already exists, so ProjectRepository
 * and Mediator must both be set before it runs. Later selections and additions write UserName on
 * the mediator's item, and names created here are collected in NewUserNames.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;

namespace FOG.Project.ProjectManagement.Dialogs
{
    internal class UserNameControl : UserControl
    {
        private ICalveNiaRepository m_projectRepository;
        /// <summary>
        /// Every name created through the add button; the getter returns this list itself, not a
        /// copy.
        /// </summary>
        private readonly List<string> m_newUserNames = new List<string>();
        private FogDataItemControlMediator<FogLogonUserSettingsAdapter> m_mediator;

        private IContainer components;
        private Button userNameAddButton;
        private ComboBox userNameComboBox;
        private Label userNameLabel;

        /// <summary>
        /// This are needed to disable the selected index changed event
        /// when updating the value in the combobox in LoadSettings.
        /// </summary>
        private bool m_initialization = true;

        public UserNameControl()
        {
            InitializeComponent();
        }

        public ICalveNiaRepository ProjectRepository
        {
            set { m_projectRepository = value; }
        }

        /// <summary>
        /// The setter selects the item equal to UserName; the getter stores the selected item,
        /// which is null when nothing is selected.
        /// </summary>
        public FogDataItemControlMediator<FogLogonUserSettingsAdapter> Mediator
        {
            set
            {
                m_mediator = value;

                m_mediator.Bind
                    (new FogComboboxBinding<FogLogonUserSettingsAdapter>(userNameComboBox) {
                        ControlSetter = (box, settings) => box.SelectedItem = settings.UserName,
                        ControlGetter = (box, settings) => settings.UserName = (string) box.SelectedItem,
                        ItemMemberExpression = settings => settings.UserName
                    });
            }
        }

        public List<string> NewUserNames
        {
            get { return m_newUserNames; }
        }

        /// <summary>
        /// m_initialization stays true until the end so the SelectedIndexChanged handler does not
        /// write back while items are added and the mediator pushes values.
        /// </summary>
        public void LoadSettings(FogLogonUserSettingsAdapter logonSessionSettings)
        {
            m_initialization = true;

            string[] allUserNames = m_projectRepository.ConfigurationManager.GetAllUserNames();
            
            if (allUserNames != null && allUserNames.Length > 0)
            {
                userNameComboBox.Items.AddRange(allUserNames.Cast<object>().ToArray());
                // The chosen name can be null when nothing matches.
                logonSessionSettings.UserName = GetCurrentUserNameInDialog();
            }
            else
            {
                logonSessionSettings.UserName = string.Empty;
            }
            
            // The mediator is initialized before the item is attached, so the bindings push the
            // chosen name into the combo box.
            m_mediator.Initialize();
            m_mediator.CurrentItem = logonSessionSettings;

            // With a name chosen and a current user already logged in, both controls are locked so
            // the user cannot be changed.
            if (!string.IsNullOrEmpty(logonSessionSettings.UserName) && m_projectRepository.ConfigurationManager.CurrentUser != null)
            {
                userNameAddButton.Enabled = false;
                userNameComboBox.Enabled = false;
            }
            m_initialization = false;
        }

        /// <summary>
        /// Return latest selected user name in dialog, if any. Otherwise null.
        /// </summary>
        private string GetCurrentUserNameInDialog()
        {
            // Order of preference: the current user, then the stored "Last User" if that user
            // still exists, then the first list item.
            if (m_projectRepository.ConfigurationManager.CurrentUser != null)
            {
                return m_projectRepository.ConfigurationManager.CurrentUser.UserName;
            }

            object lastSelectedUserName = m_projectRepository.ConfigurationManager.GlobalProperties.Get("Last User");

            // A stored name with no matching user returns null rather than falling back to the
            // first item.
            if (lastSelectedUserName != null)
            {
                IFogUser user = m_projectRepository.ConfigurationManager.GetUser(lastSelectedUserName.ToString());
                if (user != null)
                {
                    return user.UserName;
                }
            }
            else if (userNameComboBox.Items.Count > 0)
            {
                return (string)userNameComboBox.Items[0];
            }
            
            return null;
        }

        private void userNameAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                string username;
                using (EnterStringValueForm dialog = new EnterStringValueForm(Resources.LABEL_USER_NAME,
                                                                                  userNameAddButton))
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    // Read inside the using block, before the dialog is disposed.
                    username = dialog.valueTextBox.Text;
                }

                // An existing name is rejected before AddUser is called.
                if (m_projectRepository.ConfigurationManager.GetUser(username) != null)
                {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_LOGIN_DIALOG_EXIST);
                    return;
                }
                
                if (!m_projectRepository.ConfigurationManager.AddUser(username))
                {
                    CommonUtils.ShowErrorMessage(this, Resources.ERROR_LOGIN_DIALOG_CREATE_USER);
                    return;
                }

                userNameComboBox.Items.Add(username);
                m_mediator.CurrentItem.UserName = username;
                
                try
                {
                    m_newUserNames.Add(username);
                }
                catch (Exception fault)
                {
                    // The wrapped error is caught by the outer handler below and shown as a
                    // message.
                    throw new CalveNiaManagementException(Resources.ERROR_LOGIN_DIALOG_ADD, fault);
                }
            }
            catch (Exception fault)
            {
                // Every failure in this handler ends in an error box showing the full exception
                // text rather than propagating.
                CommonUtils.ShowErrorMessage(this, fault.ToString());
            }
        }

        private void userNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored during LoadSettings; afterwards SelectedItem is assumed non-null.
            if (!m_initialization)
            {
                m_mediator.CurrentItem.UserName = userNameComboBox.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Any text change re-enables all of the parent's controls; Parent must be a
        /// LogonDialogBase.
        /// </summary>
        private void userNameComboBox_TextChanged(object sender, EventArgs e)
        {
            ((LogonDialogBase)Parent).SetAllControlsEnabledState(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DropDownList style restricts the combo box to names already in its items.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserNameControl));
            this.userNameAddButton = new Button();
            this.userNameComboBox = new ComboBox();
            this.userNameLabel = new Label();
            this.SuspendLayout();
            // 
            // userNameAddButton
            // 
            resources.ApplyResources(this.userNameAddButton, "userNameAddButton");
            this.userNameAddButton.Name = "userNameAddButton";
            this.userNameAddButton.UseCompatibleTextRendering = true;
            this.userNameAddButton.UseVisualStyleBackColor = true;
            this.userNameAddButton.Click += new EventHandler(this.userNameAddButton_Click);
            // 
            // userNameComboBox
            // 
            resources.ApplyResources(this.userNameComboBox, "userNameComboBox");
            this.userNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.userNameComboBox.Name = "userNameComboBox";
            this.userNameComboBox.SelectedIndexChanged += new EventHandler(this.userNameComboBox_SelectedIndexChanged);
            this.userNameComboBox.TextChanged += new EventHandler(this.userNameComboBox_TextChanged);
            // 
            // userNameLabel
            // 
            resources.ApplyResources(this.userNameLabel, "userNameLabel");
            this.userNameLabel.Name = "userNameLabel";
            // 
            // UserNameControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.userNameAddButton);
            this.Controls.Add(this.userNameComboBox);
            this.Controls.Add(this.userNameLabel);
            this.Name = "UserNameControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
