/*
 * Runs a logon dialog in which the user picks or adds a user name, chooses workspace mode, single-
 * or multi-user mode, three folder paths and how a project opens at logon. A mediator binds each
 * control to one property of a single FogLogonUserSettingsAdapter. Each PropertyChanged from that
 * adapter refreshes the bound controls, then recomputes the recent-project list state, the OK
 * button and the server path colours. OnLoad fills the user list and initializes the mediator
 * while m_initialization stops combo selections from writing back. OK saves the settings; Cancel
 * first removes every user added during this dialog session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Fog.Application;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;
using Action = System.Action;

namespace FOG.Project.ProjectManagement.Dialogs
{
	/// <summary>
	/// Derives from StandardApplicationDialog, which supplies DialogHelpCode and ShowHelp used
	/// below.
	/// </summary>
	internal class GalrovelLogonDialog : StandardApplicationDialog
	{
		/// <summary>
		/// OnLoad copies this reference into the settings adapter, so it must be assigned before
		/// the form loads; a later assignment does not reach the adapter.
		/// </summary>
		public IWorkspaceLocationValidator WorkspaceLocationValidator { get; set; }
		/// <summary>
		/// Created once in the constructor; every binding, event handler and the final Save work on
		/// this same instance.
		/// </summary>
		public FogLogonUserSettingsAdapter LogonSessionSettings { get; private set; }

		/// <summary>
		/// Subfolder names that btnUseStandardPath_Click creates under the folder the user picks.
		/// </summary>
		private const string MY_PC_DEFAULT_FOLDER_NAME = "My_PC";
		private const string EXTERNAL_DEFAULT_FOLDER_NAME = "External";
		private const string SERVER_DEFAULT_FOLDER_NAME = "Server";

		/// <summary>
		/// Placeholder shown in a path box when its path is empty. The bindings turn this exact
		/// text back into an empty string, so a path equal to it would be stored as empty.
		/// </summary>
		private readonly string m_noValueText = Resources.NO_VALUE;

		private readonly ICalveNiaRepository m_projectRepository;

		/// <summary>
		/// Starts true so that selection changes during construction and OnLoad do not overwrite
		/// UserName; OnLoad clears it once loading ends.
		/// </summary>
		private bool m_initialization = true;

		/// <summary>
		/// Users created with the add button during this dialog session; cancelButton_Click removes
		/// each of them again.
		/// </summary>
		private readonly List<string> m_newUserNames = new List<string>();

		/// <summary>
		/// Keeps the controls and LogonSessionSettings in step in both directions; each Bind call
		/// below pairs a control with the property expressions that trigger its refresh.
		/// </summary>
		private readonly FogDataItemControlMediator<FogLogonUserSettingsAdapter> m_mediator;

		public GalrovelLogonDialog(ICalveNiaRepository repository, bool showMxdPath)
		{
			InitializeComponent();

			// showMxdPath is recorded on the adapter and also chooses the layout branch further
			// down.
			LogonSessionSettings = new FogLogonUserSettingsAdapter {ConfigurationManager = repository.ConfigurationManager, IsSessionInvokedByExternalMxd = showMxdPath};
			m_projectRepository = repository;

			DialogHelpCode = FogHelpCodes.LOGON_DIALOG;

			m_mediator = new FogDataItemControlMediator<FogLogonUserSettingsAdapter>();

			// The getter casts SelectedItem to string, so the combo box must hold only strings, as
			// OnLoad and userNameAddButton_Click add them.
			m_mediator.Bind(new FogComboboxBinding<FogLogonUserSettingsAdapter>(userNameComboBox)
			{
				ControlSetter = (box, settings) => box.SelectedItem = settings.UserName,
				ControlGetter = (box, settings) => settings.UserName = (string)box.SelectedItem,
				ItemMemberExpression = settings => settings.UserName
			});

			// Null or empty path shows the placeholder; placeholder text is read back as empty.
			// For example, MyPcPath "" shows NO_VALUE, and box text "C:\Work" stores "C:\Work".
			// The server and external boxes below follow the same rule.
			m_mediator.BindTextBoxToProperty(
											myPCPathTextBox,
											(box, settings) => box.Text = string.IsNullOrEmpty(settings.MyPcPath) ? m_noValueText : settings.MyPcPath,
											(box, settings) => settings.MyPcPath = box.Text != m_noValueText ? box.Text : string.Empty,
											settings => settings.MyPcPath);
			m_mediator.BindTextBoxToProperty(
											serverPathTextBox,
											(box, settings) => box.Text = string.IsNullOrEmpty(settings.ServerPath) ? m_noValueText : settings.ServerPath,
											(box, settings) => settings.ServerPath = box.Text != m_noValueText ? box.Text : string.Empty,
											settings => settings.ServerPath);
			m_mediator.BindTextBoxToProperty(
											externalPathTextBox,
											(box, settings) => box.Text = string.IsNullOrEmpty(settings.ExternalPath) ? m_noValueText : settings.ExternalPath,
											(box, settings) => settings.ExternalPath = box.Text != m_noValueText ? box.Text : string.Empty,
											settings => settings.ExternalPath);
			// This binding watches two properties, so it refreshes on either one. The box is
			// disabled whenever a workspace session switch is prohibited.
			m_mediator.BindCheckBoxToProperty(useWorkspaceCheckBox,
											(box, settings) =>
											{
												box.Checked = settings.IsWorkspaceSession;
												box.Enabled = !settings.IsWorkspaceSessionSwitchProhibited;
											},
											(box, settings) => settings.IsWorkspaceSession = box.Checked,
											new System.Linq.Expressions.Expression<Func<FogLogonUserSettingsAdapter, object>>[] { settings => settings.IsWorkspaceSession,
											settings => settings.IsWorkspaceSessionSwitchProhibited });
			// The yes button means single-user and the no button multi-user; the getter reads only
			// the yes button, since the pair is exclusive.
			m_mediator.Bind(new FogRadioPairBinding<FogLogonUserSettingsAdapter>(singleUserRadioButton, multiUserRadioButton)
			{
				ControlSetter = (yesButton, noButton, settings) =>
								{
									yesButton.Checked = settings.IsSingleUserSession;
									noButton.Checked = !settings.IsSingleUserSession;
								},
				ControlGetter = (yesButton, noButton, settings) => settings.IsSingleUserSession = yesButton.Checked,
				ItemMemberExpression = settings => settings.IsSingleUserSession
			});
			m_mediator.BindCheckBoxToProperty(
											openProjectCheckBox,
											(box, settings) => box.Checked = settings.ShouldOpenProjectOnLogon,
											(box, settings) => settings.ShouldOpenProjectOnLogon = box.Checked,
											settings => settings.ShouldOpenProjectOnLogon);
			// Maps each opening-way radio button to one enum value, so checking a button stores
			// that value and setting the value checks its button.
			m_mediator.Bind(new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>(
																														new[]
																														{
																															new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue
																															{Button = openWorkspaceRadioButton, Value = CalveNiaOpeningOnLogonWay.FromWorkspace},
																															new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue
																															{Button = openRecentProjectFromListRadioButton, Value = CalveNiaOpeningOnLogonWay.FromProjectList},
																															new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue
																															{Button = openLastProjectRadioButton, Value = CalveNiaOpeningOnLogonWay.Recent}
																														})
			{
				ValueExtracter = settings => settings.OpeningOnLogonWay,
				ValueSetter = (settings, way) => settings.OpeningOnLogonWay = way,
				ItemMemberExpression = settings => settings.OpeningOnLogonWay
			});
			// Rows are matched on their second subitem, the project file path. The setter skips
			// rows with fewer than two subitems. The getter writes only while a row is selected,
			// so clearing the selection keeps the previous path.
			m_mediator.Bind(new FogListViewBinding<FogLogonUserSettingsAdapter>(recentProjectListView)
			{
				ControlSetter = (view, settings) =>
				{
					for (int i = 0; i < view.Items.Count; i++)
					{
						var item = view.Items[i];
						if (item.SubItems.Count >= 2)
						{
							string mxdPath = item.SubItems[1].Text;
							item.Selected = mxdPath == settings.SelectedProjectPathInList;
						}
					}
				},
			    ControlGetter = (view, settings) => {
			        if (view.SelectedItems.Count > 0)
			        {
			            var item = view.SelectedItems[0];
			            settings.SelectedProjectPathInList = item.SubItems.Count < 2 ? null : item.SubItems[1].Text;
			        }
			    }, ItemMemberExpression = settings => settings.SelectedProjectPathInList
			});
			// A second binding on the same list rebuilds its rows whenever RecentProjects changes;
			// it has no getter, so the user never writes RecentProjects.
			m_mediator.Bind(new FogListViewBinding<FogLogonUserSettingsAdapter>(recentProjectListView)
			{
				ControlSetter = PopulateRecentProjectsList,
				ItemMemberExpression = settings => settings.RecentProjects
			});

			var settings = LogonSessionSettings;

			// Set here so the bindings have an item at once; OnLoad sets it again after
			// Initialize.
			m_mediator.CurrentItem = settings;

			// Any property change runs all four steps in this order: refresh bound controls,
			// recent list, OK button, then server path colour.
			settings.PropertyChanged += (sender, args) =>
										{
											m_mediator.UpdateControlValuesForProperty(args.PropertyName);
											UpdateRecentProjectsListControl();
											UpdateOkButtonState();
											ResetServerPathColorIfContentIsEmpty();
										};

			try
			{
				// Invoked from an external document: fixed border, show its path, and shrink the
				// form by the hidden group box plus 10. For example, Height 500 and group 200 give
				// newHeight 290 and a minimum height of 286.
				if (showMxdPath)
				{
					mxdFilePath.Text = repository.ConfigurationManager.CurrentMxdFile ?? string.Empty;

					FormBorderStyle = FormBorderStyle.FixedDialog;
					int newHeight = (Height - openProjectGroupBox.Height - 10);
					MinimumSize = new Size(Width, newHeight - 4);
					Height = newHeight;

					openProjectGroupBox.Visible = false;
					PathLabel.Visible = true;
					mxdFilePath.Visible = true;
				}
				else
				{
					// Otherwise the group box grows by the hidden path box height plus 10 and the
					// form stays resizable.
					FormBorderStyle = FormBorderStyle.Sizable;
					openProjectGroupBox.Visible = true;
					openProjectGroupBox.Height = (openProjectGroupBox.Height + mxdFilePath.Height + 10);
					PathLabel.Visible = false;
					mxdFilePath.Visible = false;
				}
				LoadLogo();
				UpdateTitle();
			}
			catch (Exception)
			{
				// Any failure above falls back to the resizable layout used when no document path
				// is shown.
				FormBorderStyle = FormBorderStyle.Sizable;
				openProjectGroupBox.Visible = true;
				openProjectGroupBox.Height = (openProjectGroupBox.Height + mxdFilePath.Height + 10);
				PathLabel.Visible = false;
				mxdFilePath.Visible = false;
			}
		}

		private void LoadLogo()
		{
			// Sets the current thread's UI culture before the logo is assigned.
			Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
			PictureBox pic = logoPicture;
			pic.ErrorImage = logoPicture.InitialImage = logoPicture.Image = Resources.FOG_LOGO;
		}

		private void UpdateTitle()
		{
			// Title is the localized template filled with the application name.
			Text = string.Format(Resources.LOGON_DIALOG_TEXT_TEMPLATE, AbstractApplicationDescription.ApplicationName);
		}

	    /// <summary>
	    /// Checks the changed box and recolours boxes: red with white text marks a problem, and
	    /// Control/WindowText restores the normal look. Conflicts compare the stored settings, not
	    /// the boxes' text.
	    /// </summary>
	    private void ValidateWorkspacePaths(TextBox requester)
		{
			bool isFormValid = false;
            bool differentServerAndMyPCPaths = true;
            bool differentServerAndExternalPaths = true;
            bool differentMyPCAndExternalPaths = true;

			// An empty or placeholder box skips every check. It is first marked red, but all three
			// "different" flags stay true, so the resets below restore it to normal.
			if (requester.Text != m_noValueText && requester.TextLength > 0)
			{
				//существует ли каталог
				if (!FileSystemContext.Default.DirectoryExists(requester.Text))
				{
					ShowTooltip(requester, toolTip1, Resources.WORKSPACE_FOLDER_MUST_EXIST, 5000);
					requester.BackColor = Color.Red;
					requester.ForeColor = Color.White;
					return;
				}

				//есть ли доступ на запись
				if (!FileSystemContext.Default.HasWriteAccessToDirectory(requester.Text))
				{
					ShowTooltip(requester, toolTip1, Resources.WORKSPACE_FOLDER_MUST_HAVE_WRITE_PERMISSIONS, 5000);
					requester.BackColor = Color.Red;
					requester.ForeColor = Color.White;
					return;
				}

				differentServerAndMyPCPaths = LogonSessionSettings.ServerPath != LogonSessionSettings.MyPcPath;
                differentServerAndExternalPaths = LogonSessionSettings.ServerPath != LogonSessionSettings.ExternalPath;
                differentMyPCAndExternalPaths = LogonSessionSettings.MyPcPath != LogonSessionSettings.ExternalPath;

                // A duplicate pair is reported only when the requester belongs to that pair, and
                // only the first matching pair gets a tooltip. For example, if the external box
                // requests while server equals My PC, this branch is skipped.
                if (!differentServerAndMyPCPaths && requester != externalPathTextBox)
                {
                    ShowTooltip(requester, toolTip1, Resources.MESSAGE_SERVER_AND_MYPC_PATHS_MUST_DIFFER, 5000);
                }
                else if (!differentServerAndExternalPaths && requester != myPCPathTextBox)
                {
                    ShowTooltip(requester, toolTip1, Resources.MESSAGE_SERVER_AND_EXTERNAL_PATHS_MUST_DIFFER, 5000);
                }
                else if (!differentMyPCAndExternalPaths && requester != serverPathTextBox)
                {
                    ShowTooltip(requester, toolTip1, Resources.MESSAGE_MYPC_AND_EXTERNAL_PATHS_MUST_DIFFER, 5000);
                }
                else
                {
                    isFormValid = true;
                }
			}

			// Any unresolved case leaves the requester red; the resets below may still restore it.
			if (!isFormValid)
			{
				requester.BackColor = Color.Red;
				requester.ForeColor = Color.White;
			}

			// A box is reset only when it differs from both others, so both members of a duplicate
			// pair keep their current colour. For example, if server equals My PC, only the
			// external box can be reset.
			if (differentServerAndMyPCPaths && differentMyPCAndExternalPaths)
			{
				myPCPathTextBox.BackColor = SystemColors.Control;
				myPCPathTextBox.ForeColor = SystemColors.WindowText;
			}
			if (differentServerAndMyPCPaths && differentServerAndExternalPaths)
			{
				serverPathTextBox.BackColor = SystemColors.Control;
				serverPathTextBox.ForeColor = SystemColors.WindowText;
			}
			if (differentMyPCAndExternalPaths && differentServerAndExternalPaths)
			{
				externalPathTextBox.BackColor = SystemColors.Control;
				externalPathTextBox.ForeColor = SystemColors.WindowText;
			}
		}

		/// <summary>
		/// Rebuilds the rows from settings.RecentProjects inside BeginUpdate/EndUpdate so the list
		/// redraws once. The rows are always cleared; a null or empty array leaves the list empty
		/// and keeps SelectedProjectPathInList unchanged.
		/// </summary>
		private static void PopulateRecentProjectsList(ListView listView, FogLogonUserSettingsAdapter settings)
		{
			listView.BeginUpdate();

			listView.Items.Clear();

			var recentProjectsList = settings.RecentProjects;
			if (recentProjectsList != null && recentProjectsList.Length > 0)
			{
				// Rows are added in reverse, so the last array entry comes first. For example, [A,
				// B, C] gives rows C, B, A, and C's path becomes the selected path.
				for (int i = (recentProjectsList.Length - 1); i >= 0; --i)
				{
					var project = recentProjectsList[i];
					var viewItem = listView.Items.Add(project.Name);
					viewItem.SubItems.Add(project.MxdFilePath);
				}

				if (listView.Items.Count > 0)
				{
					settings.SelectedProjectPathInList = recentProjectsList[recentProjectsList.Length - 1].MxdFilePath;
				}
				else
				{
					listView.Enabled = false;
					settings.SelectedProjectPathInList = null;
				}
			}

			listView.EndUpdate();
		}

		private void UpdateRecentProjectsListControl()
		{
			// The list is usable only when a project opens on logon and the chosen way is
			// FromProjectList.
			ActivateRecentProjectsList(LogonSessionSettings.ShouldOpenProjectOnLogon && LogonSessionSettings.OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.FromProjectList);
		}

		/// <summary>
		/// Enables the list and hides its selection while it is disabled. With no rows, it stops
		/// before moving focus. Otherwise focus ends on OK when that is enabled, else on Cancel,
		/// after the list has been selected.
		/// </summary>
		private void ActivateRecentProjectsList(bool select)
		{
			recentProjectListView.Enabled = select;
			recentProjectListView.HideSelection = !recentProjectListView.Enabled;

			if (recentProjectListView.Items.Count == 0)
			{
				return;
			}

			if (select)
			{
				recentProjectListView.Select();
				recentProjectListView.Focus();
			}

			if (okButton.Enabled)
			{
				okButton.Select();
			}
			else
			{
				cancelButton.Select();
			}
		}

		/// <summary>
		/// Toggles the groups and mode controls together; the user name combo box and add button
		/// are not touched. Then it recomputes the column widths.
		/// </summary>
		private void SetAllControlsEnabledState(bool enabled)
		{
			openProjectGroupBox.Enabled = enabled;
			folderPathsGroupBox.Enabled = enabled;
			useWorkspaceCheckBox.Enabled = enabled;
			singleUserRadioButton.Enabled = enabled;
			multiUserRadioButton.Enabled = enabled;
			btnUseStandardPath.Enabled = enabled;

			ResizeProjectList();
		}

		/// <summary>
		/// OK is enabled exactly when the adapter reports enough settings. Focus is moved only when
		/// neither the server box nor the list has it, so work in those controls is not
		/// interrupted.
		/// </summary>
		private void UpdateOkButtonState()
		{
			okButton.Enabled = LogonSessionSettings.AreSettingsEnoughForLogon();
			if (!serverPathTextBox.Focused && !recentProjectListView.Focused)
			{
				if (okButton.Enabled)
				{
					okButton.Select();
				}
				else
				{
					cancelButton.Select();
				}
			}
		}

		// Pass correct width to ProjectListView columns
		private void ResizeProjectList()
		{
			// Guards against a call made before the list view field is assigned.
			if (recentProjectListView != null)
			{
				int width, width2;
				// The name column gets a third of the width minus 5 and the path column two
				// thirds. For example, width 300 gives 95 and 200.
				width = (recentProjectListView.Size.Width/3) - 5;
				width2 = (recentProjectListView.Size.Width*2/3);
				recentProjectListView.Columns[0].Width = width;
				recentProjectListView.Columns[1].Width = width2;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				base.OnLoad(e);

				// Flag set again so combo selection changes during loading are not written into
				// UserName.
				m_initialization = true;

				// Passes the validator on before any user name or paths are set on the adapter.
				LogonSessionSettings.WorkspaceLocationValidator = WorkspaceLocationValidator;

				try
				{
					var allUserNames = m_projectRepository.ConfigurationManager.GetAllUserNames();
					if (allUserNames != null && allUserNames.Length > 0)
					{
						// AddRange takes object[], hence the Cast; the user name is chosen only
						// after the items exist so it can match one.
						userNameComboBox.Items.AddRange(allUserNames.Cast<object>().ToArray());
						LogonSessionSettings.UserName = GetCurrentUserNameInDialog();
					}
					else
					{
						LogonSessionSettings.UserName = string.Empty;
					}

					// Initialize runs after UserName is set, and CurrentItem is reassigned so the
					// bound controls show the loaded values.
					m_mediator.Initialize();
					m_mediator.CurrentItem = LogonSessionSettings;

					// Everything is disabled when no user name was found or a user is already
					// logged on; userNameComboBox_TextChanged enables it again when the combo text
					// changes.
					if (string.IsNullOrEmpty(LogonSessionSettings.UserName) || m_projectRepository.ConfigurationManager.CurrentUser != null)
					{
						//нет пользователей, необходимо заново зарегистрироваться или если мы не залогинились, то чтобы юзер вводил
						// своего юзера вручную 
						SetAllControlsEnabledState(false);
					}


					// When already logged on as a known user, the user cannot be changed or added.
					if (!string.IsNullOrEmpty(LogonSessionSettings.UserName) && m_projectRepository.ConfigurationManager.CurrentUser != null)
					{
						userNameAddButton.Enabled = false;
						userNameComboBox.Enabled = false;
					}
				}
				catch (Exception ex)
				{
					SetAllControlsEnabledState(false);
					CommonUtils.ShowErrorMessage(this, ex.ToString());
				}

				// Cleared before the state updates so later combo selections write UserName.
				m_initialization = false;

				UpdateRecentProjectsListControl();
				UpdateOkButtonState();
				UpdateWorkspaceModeDependentControls();
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// Метод возвращает имя в диалоговом окне, исходя из того.
		/// Есил именно нам при запуске вызова определяется текущий пользователь
		/// то необходимо отобразить его имя в диалоговом окне,
		/// если нет, то у проекта нет  "CurrentUser", что значит, что
		/// мы никем не залогинились в проект. 
		/// Мы ищем имя последнего залогинившегося пользователя и отображаем его
		/// в диалоговом окне.
		/// Если интересующего имени нет - то просто отображаем первый попавшийся 
		/// имя пользователя (первое имя в списке всех)
		/// </summary>
		/// <returns>Выбранный в диалоговом окне пользователь</returns>
		private string GetCurrentUserNameInDialog()
		{
			// if project has current user - then we display in dialog this user
			if (m_projectRepository.ConfigurationManager.CurrentUser != null)
				return m_projectRepository.ConfigurationManager.CurrentUser.UserName;

			// Falls back to the "Last User" global property. The first-item fallback runs only
			// when this property is absent; a stored id with no matching user returns null.
			var lastUserIdObj = m_projectRepository.ConfigurationManager.GlobalProperties.Get("Last User");
			if (lastUserIdObj != null)
			{
				// if project does not have such user, than we have to display last user (which is last user in project)
				var lastUser = m_projectRepository.ConfigurationManager.GetUser(lastUserIdObj.ToString());
				if (lastUser != null)
				{
					return lastUser.UserName;
				}
			}
			else if (userNameComboBox.Items.Count > 0)
			{
				// in case - first user in the project
				return (string) userNameComboBox.Items[0];
			}

			// A null result leaves UserName empty, which makes OnLoad disable the controls.
			return null;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeProjectList();
		}

		/// <summary>
		/// Double-clicking a row acts as OK, but only when OK is enabled.
		/// </summary>
		private void recentProjectListView_DoubleClick(object sender, EventArgs e)
		{
			if (okButton.Enabled)
			{
				okButton.PerformClick();
			}
		}

		/// <summary>
		/// The folder dialog starts at the current path. Validation runs even when the dialog is
		/// cancelled, so the current value is rechecked.
		/// </summary>
		private void myPCSelectPathButton_Click(object sender, EventArgs e)
		{
			try
			{
				folderDialog.SelectedPath = LogonSessionSettings.MyPcPath;
				if (folderDialog.ShowDialog(this) == DialogResult.OK)
				{
					LogonSessionSettings.MyPcPath = folderDialog.SelectedPath;
				}
				ValidateWorkspacePaths(myPCPathTextBox);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		private void externalPathSelectButton_Click(object sender, EventArgs e)
		{
			try
			{
				folderDialog.SelectedPath = LogonSessionSettings.ExternalPath;
				if (folderDialog.ShowDialog(this) == DialogResult.OK)
				{
					LogonSessionSettings.ExternalPath = folderDialog.SelectedPath;
				}
				ValidateWorkspacePaths(externalPathTextBox);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// This handler does not validate directly; the server box's TextChanged handler runs
		/// ValidateWorkspacePaths when the binding updates its text.
		/// </summary>
		private void serverPathSelectButton_Click(object sender, EventArgs e)
		{
			try
			{
				folderDialog.SelectedPath = LogonSessionSettings.ServerPath;
				if (folderDialog.ShowDialog(this) == DialogResult.OK)
				{
					LogonSessionSettings.ServerPath = folderDialog.SelectedPath;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		private void singleUserRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// The server path is needed only in multi-user mode, so its panel is disabled for
			// single-user.
			pnlServerPath.Enabled = (!singleUserRadioButton.Checked);
		}


		private void useWorkspaceCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// when we do not use a workspace - we do not use folders too
			UpdateWorkspaceModeDependentControls();
		}

		/// <summary>
		/// Recomputes which controls are usable from the workspace and open-project check boxes;
		/// OnLoad and the workspace check box handler both call it.
		/// </summary>
		private void UpdateWorkspaceModeDependentControls()
		{
			{
				singleUserRadioButton.Enabled = multiUserRadioButton.Enabled =
				folderPathsGroupBox.Enabled = btnUseStandardPath.Enabled = useWorkspaceCheckBox.Checked;
			}

			{
				// The workspace way needs workspace mode, the last-project way needs non-workspace
				// mode, and the list way needs at least one row.
				bool workspaceProjectTypeWaySelectionEnabled = openProjectCheckBox.Checked && useWorkspaceCheckBox.Checked;
				openWorkspaceRadioButton.Enabled = workspaceProjectTypeWaySelectionEnabled;

				bool mxdProjectTypeWaySelectionEnabled =  openProjectCheckBox.Checked && !useWorkspaceCheckBox.Checked;
				openLastProjectRadioButton.Enabled = mxdProjectTypeWaySelectionEnabled;

				bool enableRecentProjectFromList =  openProjectCheckBox.Checked && recentProjectListView.Items.Count != 0;
				openRecentProjectFromListRadioButton.Enabled = enableRecentProjectFromList;

				// Moves the setting off a checked but disabled list option; the enum binding then
				// checks the workspace button.
				if(!openRecentProjectFromListRadioButton.Enabled
					&& openRecentProjectFromListRadioButton.Checked)
				{
					// if the recent project from list  way was choosen previously but is disabled now -
					// we switch to an available way
					LogonSessionSettings.OpeningOnLogonWay = CalveNiaOpeningOnLogonWay.FromWorkspace;   
				}

				// Carries the checked state across the mode switch. For example, with the
				// last-project button checked, turning workspace mode on checks the workspace
				// button.
				if(useWorkspaceCheckBox.Checked)
				{
					// we want to keep a selection option as it were selected previously
					openWorkspaceRadioButton.Checked = openLastProjectRadioButton.Checked;
				}
				else
				{
					// the same - but in an opposite direction
					openLastProjectRadioButton.Checked = openWorkspaceRadioButton.Checked;
				}
			}

		}

		private void openProjectCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Applies the same enable rules as UpdateWorkspaceModeDependentControls, without the
			// fallback or the mirroring of checked states.
			openLastProjectRadioButton.Enabled = openProjectCheckBox.Checked && !useWorkspaceCheckBox.Checked;
			openRecentProjectFromListRadioButton.Enabled = openProjectCheckBox.Checked && recentProjectListView.Items.Count != 0;
			openWorkspaceRadioButton.Enabled = openProjectCheckBox.Checked && useWorkspaceCheckBox.Checked;
		}

		/// <summary>
		/// Asks for a name and refuses one that already exists. On a successful AddUser it adds the
		/// name to the combo box, selects it and records it for removal on cancel.
		/// </summary>
		private void userNameAddButton_Click(object sender, EventArgs e)
		{
			try
			{
				string userName;
				using (EnterStringValueForm dialog = new EnterStringValueForm(Resources.LABEL_USER_NAME, userNameAddButton))
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					userName = dialog.valueTextBox.Text;
				}

				// The name typed in the form goes to GetUser and AddUser without any further
				// checks in this method.
				var user = m_projectRepository.ConfigurationManager.GetUser(userName);

				if (user != null)
				{
					CommonUtils.ShowWarningMessage(this, Resources.ERROR_LOGIN_DIALOG_EXIST);
					return;
				}

				bool result = m_projectRepository.ConfigurationManager.AddUser(userName);

				if (result)
				{
					userNameComboBox.Items.Add(userName);
					LogonSessionSettings.UserName = userName;
					try
					{
						m_newUserNames.Add(userName);
					}
					catch (Exception ex)
					{
						throw new CalveNiaManagementException(Resources.ERROR_LOGIN_DIALOG_ADD, ex);
					}
				}
				else
				{
					CommonUtils.ShowErrorMessage(this, Resources.ERROR_LOGIN_DIALOG_CREATE_USER);
				}
			}

			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			try
			{
                // Marks the logon as made by hand before saving. Any exception keeps the dialog
                // open, because okButton's DialogResult is None and only this handler closes it.
                LogonSessionSettings.IsAutomatedLogon = false;
				LogonSessionSettings.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// Undoes the users added in this session. The first failed removal stops the loop and
		/// shows an error, so any later names stay; the dialog closes with Cancel either way.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (string userName in m_newUserNames)
				{
					// Delete All users that we have added earlier
					try
					{
						m_projectRepository.ConfigurationManager.RemoveUser(userName);
						continue;
					}
					catch (Exception ex)
					{
						if (userName != null)
						{
							throw new CalveNiaManagementException(Resources.LOGIN_CANT_REMOVE_USER + " '" + userName + "'", ex);
						}
						throw new CalveNiaManagementException(Resources.LOGON_NO_USERNAME_TO_REMOVE);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}

			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private void userNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// During loading the mediator sets the selection itself, so writing it back would be
			// redundant.
			if (!m_initialization)
			{
				LogonSessionSettings.UserName = userNameComboBox.SelectedItem.ToString();
			}
		}

		private void userNameComboBox_TextChanged(object sender, EventArgs e)
		{
			// Any change of combo text enables the controls again, undoing the disabling done in
			// OnLoad once a user is selected.
			SetAllControlsEnabledState(true);
		}

		private void PathTextBox_Enter(object sender, EventArgs e)
		{
			var box = sender as TextBox;
			if (box != null)
			{
				// Entering a path box removes the placeholder so it is not treated as a path.
				if (box.Text == m_noValueText)
				{
					box.Clear();
				}
			}
		}

        private void PathTextBox_TextChanged(object sender, EventArgs e)
        {
            // In InitializeComponent only serverPathTextBox has this handler, so typed-text
            // validation runs for the server box alone.
            ValidateWorkspacePaths(sender as TextBox);
        }

		/// <summary>
		/// Creates My_PC, External and Server under the chosen folder, for example "D:\Ws" gives
		/// "D:\Ws\My_PC". The paths are assigned only after all three exist, so a failure leaves
		/// every path unchanged.
		/// </summary>
		private void btnUseStandardPath_Click(object sender, EventArgs e)
		{
			if (folderDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			var workspace = folderDialog.SelectedPath;

			try
			{
				var pcDir = Path.Combine(workspace, MY_PC_DEFAULT_FOLDER_NAME);
				var externalDir = Path.Combine(workspace, EXTERNAL_DEFAULT_FOLDER_NAME);
				var serverDir = Path.Combine(workspace, SERVER_DEFAULT_FOLDER_NAME);
				FileSystemContext.Default.CreateDirectoryIfNecessary(pcDir);
				FileSystemContext.Default.CreateDirectoryIfNecessary(externalDir);
				FileSystemContext.Default.CreateDirectoryIfNecessary(serverDir);
				LogonSessionSettings.MyPcPath = pcDir;
				LogonSessionSettings.ExternalPath = externalDir;
				LogonSessionSettings.ServerPath = serverDir;
			}
			catch (UnauthorizedAccessException)
			{
				// A write-permission failure shows a warning instead of the full error text.
				CommonUtils.ShowWarningMessage(this, Resources.WORKSPACE_FOLDER_MUST_HAVE_WRITE_PERMISSIONS);
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}

		/// <summary>
		/// An empty message hides the tooltip. Otherwise it is placed at the last character offset
		/// by (10, 7), and a duration of -1 selects the overload without a timeout. Errors are only
		/// traced.
		/// </summary>
		private static void ShowTooltip(TextBox textBox, ToolTip toolTip, string message, int duration)
		{
			try
			{
				if (string.IsNullOrEmpty(message))
				{
					toolTip.Hide(textBox);
					return;
				}

				var point = textBox.GetPositionFromCharIndex(textBox.Text.Length - 1);
				point.Offset(10, 7);

				if (duration != -1)
				{
					toolTip.Show(message, textBox, point, duration);
				}
				else
				{
					toolTip.Show(message, textBox, point);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Restores the server box colours when no server path is needed or none is set. It returns
		/// early for a multi-user workspace session and for a non-empty server path.
		/// </summary>
		private void ResetServerPathColorIfContentIsEmpty()
		{
			if (LogonSessionSettings.IsWorkspaceSession && !LogonSessionSettings.IsSingleUserSession)
			{
				return;
			}

			if (!string.IsNullOrEmpty(LogonSessionSettings.ServerPath))
			{
				return;
			}

			serverPathTextBox.BackColor = SystemColors.Control;
			serverPathTextBox.ForeColor = SystemColors.WindowText;
		}

		/// <summary>
		/// Control fields created and laid out by InitializeComponent.
		/// </summary>
		private IContainer components;
		private Label userNameLabel;
		private Button cancelButton;
		private Button okButton;
		private FolderBrowserDialog folderDialog;
		private ComboBox userNameComboBox;
		private CheckBox useWorkspaceCheckBox;
		private Label hintLabel;
		private RadioButton openLastProjectRadioButton;
		private RadioButton openRecentProjectFromListRadioButton;
		private RadioButton openWorkspaceRadioButton;
		private GroupBox openProjectGroupBox;
		private ListView recentProjectListView;
		private ColumnHeader recentProjectName;
		private ColumnHeader recentProjectPath;
		private GroupBox folderPathsGroupBox;
		private Button externalPathSelectButton;
		private TextBox externalPathTextBox;
		private Label externalLabel;
		private Button serverPathSelectButton;
		private TextBox serverPathTextBox;
		private Label serverLabel;
		private Button myPCSelectPathButton;
		private Label myPCLabel;
		private TextBox myPCPathTextBox;
		private RadioButton multiUserRadioButton;
		private RadioButton singleUserRadioButton;
		private CheckBox openProjectCheckBox;
		private ToolTip toolTip1;
		private TextBox mxdFilePath;
		private Label PathLabel;
		private Button userNameAddButton;
		private PictureBox logoPicture;
		private Button btnUseStandardPath;
		private Button btnHelp;
		private Panel pnlServerPath;

		protected override void Dispose(bool disposing)
		{
			// Frees the components container, which owns toolTip1, before the base form is
			// disposed.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and applies their localized resources and event handlers.
		/// cancelButton is the form's CancelButton, so Escape also runs cancelButton_Click. The
		/// list view's initial resource rows are replaced whenever the RecentProjects binding runs.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GalrovelLogonDialog));
			userNameLabel = new Label();
			cancelButton = new Button();
			okButton = new Button();
			folderDialog = new FolderBrowserDialog();
			userNameComboBox = new ComboBox();
			useWorkspaceCheckBox = new CheckBox();
			hintLabel = new Label();
			openLastProjectRadioButton = new RadioButton();
			openRecentProjectFromListRadioButton = new RadioButton();
			openWorkspaceRadioButton = new RadioButton();
			openProjectGroupBox = new GroupBox();
			openProjectCheckBox = new CheckBox();
			recentProjectListView = new ListView();
			recentProjectName = new ColumnHeader();
			recentProjectPath = new ColumnHeader();
			mxdFilePath = new TextBox();
			folderPathsGroupBox = new GroupBox();
			pnlServerPath = new Panel();
			serverPathSelectButton = new Button();
			serverPathTextBox = new TextBox();
			serverLabel = new Label();
			externalPathSelectButton = new Button();
			externalPathTextBox = new TextBox();
			externalLabel = new Label();
			myPCSelectPathButton = new Button();
			myPCLabel = new Label();
			myPCPathTextBox = new TextBox();
			multiUserRadioButton = new RadioButton();
			singleUserRadioButton = new RadioButton();
			toolTip1 = new ToolTip(components);
			btnUseStandardPath = new Button();
			PathLabel = new Label();
			userNameAddButton = new Button();
			logoPicture = new PictureBox();
			btnHelp = new Button();
			openProjectGroupBox.SuspendLayout();
			folderPathsGroupBox.SuspendLayout();
			pnlServerPath.SuspendLayout();
			((ISupportInitialize)logoPicture).BeginInit();
			SuspendLayout();
			// 
			// userNameLabel
			// 
			resources.ApplyResources(userNameLabel, "userNameLabel");
			userNameLabel.Name = "userNameLabel";
			// 
			// cancelButton
			// 
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.CausesValidation = false;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Name = "cancelButton";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += cancelButton_Click;
			// 
			// okButton
			// 
			resources.ApplyResources(okButton, "okButton");
			okButton.DialogResult = DialogResult.None;
			okButton.Name = "okButton";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += okButton_Click;
			// 
			// userNameComboBox
			// 
			resources.ApplyResources(userNameComboBox, "userNameComboBox");
			userNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			userNameComboBox.Name = "userNameComboBox";
			userNameComboBox.SelectedIndexChanged += userNameComboBox_SelectedIndexChanged;
			userNameComboBox.TextChanged += userNameComboBox_TextChanged;
			// 
			// useWorkspaceCheckBox
			// 
			resources.ApplyResources(useWorkspaceCheckBox, "useWorkspaceCheckBox");
			useWorkspaceCheckBox.Checked = true;
			useWorkspaceCheckBox.CheckState = CheckState.Checked;
			useWorkspaceCheckBox.Name = "useWorkspaceCheckBox";
			useWorkspaceCheckBox.UseVisualStyleBackColor = true;
			useWorkspaceCheckBox.CheckedChanged += useWorkspaceCheckBox_CheckedChanged;
			// 
			// hintLabel
			// 
			resources.ApplyResources(hintLabel, "hintLabel");
			hintLabel.Name = "hintLabel";
			// 
			// openLastProjectRadioButton
			// 
			resources.ApplyResources(openLastProjectRadioButton, "openLastProjectRadioButton");
			openLastProjectRadioButton.Name = "openLastProjectRadioButton";
			openLastProjectRadioButton.UseVisualStyleBackColor = true;
			// 
			// openRecentProjectFromListRadioButton
			// 
			resources.ApplyResources(openRecentProjectFromListRadioButton, "openRecentProjectFromListRadioButton");
			openRecentProjectFromListRadioButton.Name = "openRecentProjectFromListRadioButton";
			openRecentProjectFromListRadioButton.UseVisualStyleBackColor = true;
			// 
			// openWorkspaceRadioButton
			// 
			resources.ApplyResources(openWorkspaceRadioButton, "openWorkspaceRadioButton");
			openWorkspaceRadioButton.Checked = true;
			openWorkspaceRadioButton.Name = "openWorkspaceRadioButton";
			openWorkspaceRadioButton.TabStop = true;
			openWorkspaceRadioButton.UseVisualStyleBackColor = true;
			// 
			// openProjectGroupBox
			// 
			resources.ApplyResources(openProjectGroupBox, "openProjectGroupBox");
			openProjectGroupBox.Controls.Add(openRecentProjectFromListRadioButton);
			openProjectGroupBox.Controls.Add(openProjectCheckBox);
			openProjectGroupBox.Controls.Add(recentProjectListView);
			openProjectGroupBox.Controls.Add(openWorkspaceRadioButton);
			openProjectGroupBox.Controls.Add(openLastProjectRadioButton);
			openProjectGroupBox.Name = "openProjectGroupBox";
			openProjectGroupBox.TabStop = false;
			// 
			// openProjectCheckBox
			// 
			resources.ApplyResources(openProjectCheckBox, "openProjectCheckBox");
			openProjectCheckBox.Checked = true;
			openProjectCheckBox.CheckState = CheckState.Checked;
			openProjectCheckBox.Name = "openProjectCheckBox";
			openProjectCheckBox.UseVisualStyleBackColor = true;
			openProjectCheckBox.CheckedChanged += openProjectCheckBox_CheckedChanged;
			// 
			// recentProjectListView
			// 
			resources.ApplyResources(recentProjectListView, "recentProjectListView");
			recentProjectListView.Columns.AddRange(new[] {recentProjectName, recentProjectPath});
			recentProjectListView.FullRowSelect = true;
			recentProjectListView.GridLines = true;
			recentProjectListView.HeaderStyle = ColumnHeaderStyle.None;
			recentProjectListView.Items.AddRange(new[]
			{
				(ListViewItem)resources.GetObject("recentProjectListView.Items"),
				(ListViewItem)resources.GetObject("recentProjectListView.Items1"),
				(ListViewItem)resources.GetObject("recentProjectListView.Items2"),
				(ListViewItem)resources.GetObject("recentProjectListView.Items3")
			});
			recentProjectListView.MultiSelect = false;
			recentProjectListView.Name = "recentProjectListView";
			recentProjectListView.ShowGroups = false;
			recentProjectListView.ShowItemToolTips = true;
			recentProjectListView.UseCompatibleStateImageBehavior = false;
			recentProjectListView.View = View.Details;
			recentProjectListView.DoubleClick += recentProjectListView_DoubleClick;
			// 
			// recentProjectName
			// 
			resources.ApplyResources(recentProjectName, "recentProjectName");
			// 
			// recentProjectPath
			// 
			resources.ApplyResources(recentProjectPath, "recentProjectPath");
			// 
			// mxdFilePath
			// 
			resources.ApplyResources(mxdFilePath, "mxdFilePath");
			mxdFilePath.Name = "mxdFilePath";
			mxdFilePath.ReadOnly = true;
			// 
			// folderPathsGroupBox
			// 
			resources.ApplyResources(folderPathsGroupBox, "folderPathsGroupBox");
			folderPathsGroupBox.Controls.Add(pnlServerPath);
			folderPathsGroupBox.Controls.Add(externalPathSelectButton);
			folderPathsGroupBox.Controls.Add(externalPathTextBox);
			folderPathsGroupBox.Controls.Add(externalLabel);
			folderPathsGroupBox.Controls.Add(myPCSelectPathButton);
			folderPathsGroupBox.Controls.Add(myPCLabel);
			folderPathsGroupBox.Controls.Add(myPCPathTextBox);
			folderPathsGroupBox.Name = "folderPathsGroupBox";
			folderPathsGroupBox.TabStop = false;
			// 
			// pnlServerPath
			// 
			resources.ApplyResources(pnlServerPath, "pnlServerPath");
			pnlServerPath.Controls.Add(serverPathSelectButton);
			pnlServerPath.Controls.Add(serverPathTextBox);
			pnlServerPath.Controls.Add(serverLabel);
			pnlServerPath.Name = "pnlServerPath";
			// 
			// serverPathSelectButton
			// 
			resources.ApplyResources(serverPathSelectButton, "serverPathSelectButton");
			serverPathSelectButton.Name = "serverPathSelectButton";
			serverPathSelectButton.UseVisualStyleBackColor = true;
			serverPathSelectButton.Click += serverPathSelectButton_Click;
			// 
			// serverPathTextBox
			// 
			resources.ApplyResources(serverPathTextBox, "serverPathTextBox");
			serverPathTextBox.BorderStyle = BorderStyle.None;
			serverPathTextBox.Name = "serverPathTextBox";
			serverPathTextBox.ReadOnly = true;
			serverPathTextBox.TextChanged += PathTextBox_TextChanged;
			serverPathTextBox.Enter += PathTextBox_Enter;
			// 
			// serverLabel
			// 
			resources.ApplyResources(serverLabel, "serverLabel");
			serverLabel.Name = "serverLabel";
			// 
			// externalPathSelectButton
			// 
			resources.ApplyResources(externalPathSelectButton, "externalPathSelectButton");
			externalPathSelectButton.Name = "externalPathSelectButton";
			externalPathSelectButton.UseVisualStyleBackColor = true;
			externalPathSelectButton.Click += externalPathSelectButton_Click;
			// 
			// externalPathTextBox
			// 
			resources.ApplyResources(externalPathTextBox, "externalPathTextBox");
			externalPathTextBox.BackColor = SystemColors.Control;
			externalPathTextBox.BorderStyle = BorderStyle.None;
			externalPathTextBox.Name = "externalPathTextBox";
			externalPathTextBox.ReadOnly = true;
			externalPathTextBox.Enter += PathTextBox_Enter;
			// 
			// externalLabel
			// 
			resources.ApplyResources(externalLabel, "externalLabel");
			externalLabel.Name = "externalLabel";
			// 
			// myPCSelectPathButton
			// 
			resources.ApplyResources(myPCSelectPathButton, "myPCSelectPathButton");
			myPCSelectPathButton.Name = "myPCSelectPathButton";
			myPCSelectPathButton.UseVisualStyleBackColor = true;
			myPCSelectPathButton.Click += myPCSelectPathButton_Click;
			// 
			// myPCLabel
			// 
			resources.ApplyResources(myPCLabel, "myPCLabel");
			myPCLabel.Name = "myPCLabel";
			// 
			// myPCPathTextBox
			// 
			resources.ApplyResources(myPCPathTextBox, "myPCPathTextBox");
			myPCPathTextBox.BackColor = SystemColors.Control;
			myPCPathTextBox.BorderStyle = BorderStyle.None;
			myPCPathTextBox.Name = "myPCPathTextBox";
			myPCPathTextBox.ReadOnly = true;
			myPCPathTextBox.Enter += PathTextBox_Enter;
			// 
			// multiUserRadioButton
			// 
			multiUserRadioButton.Checked = true;
			resources.ApplyResources(multiUserRadioButton, "multiUserRadioButton");
			multiUserRadioButton.Name = "multiUserRadioButton";
			multiUserRadioButton.TabStop = true;
			multiUserRadioButton.UseVisualStyleBackColor = true;
			// 
			// singleUserRadioButton
			// 
			resources.ApplyResources(singleUserRadioButton, "singleUserRadioButton");
			singleUserRadioButton.Name = "singleUserRadioButton";
			singleUserRadioButton.TabStop = true;
			singleUserRadioButton.UseVisualStyleBackColor = true;
			singleUserRadioButton.CheckedChanged += singleUserRadioButton_CheckedChanged;
			// 
			// btnUseStandardPath
			// 
			resources.ApplyResources(btnUseStandardPath, "btnUseStandardPath");
			btnUseStandardPath.Name = "btnUseStandardPath";
			toolTip1.SetToolTip(btnUseStandardPath, resources.GetString("btnUseStandardPath.ToolTip"));
			btnUseStandardPath.UseVisualStyleBackColor = true;
			btnUseStandardPath.Click += btnUseStandardPath_Click;
			// 
			// PathLabel
			// 
			resources.ApplyResources(PathLabel, "PathLabel");
			PathLabel.Name = "PathLabel";
			// 
			// userNameAddButton
			// 
			resources.ApplyResources(userNameAddButton, "userNameAddButton");
			userNameAddButton.Name = "userNameAddButton";
			userNameAddButton.UseCompatibleTextRendering = true;
			userNameAddButton.UseVisualStyleBackColor = true;
			userNameAddButton.Click += userNameAddButton_Click;
			// 
			// logoPicture
			// 
			resources.ApplyResources(logoPicture, "logoPicture");
			logoPicture.BorderStyle = BorderStyle.Fixed3D;
			logoPicture.ErrorImage = global::FOG.Project.Properties.Resources.FOG_LOGO;
			logoPicture.Image = global::FOG.Project.Properties.Resources.FOG_LOGO;
			logoPicture.InitialImage = global::FOG.Project.Properties.Resources.FOG_LOGO;
			logoPicture.Name = "logoPicture";
			logoPicture.TabStop = false;
			// 
			// btnHelp
			// 
			resources.ApplyResources(btnHelp, "btnHelp");
			btnHelp.Name = "btnHelp";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += btnHelp_Click;
			// 
			// GalrovelLogonDialog
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			CancelButton = cancelButton;
			resources.ApplyResources(this, "$this");
			Controls.Add(btnHelp);
			Controls.Add(btnUseStandardPath);
			Controls.Add(logoPicture);
			Controls.Add(userNameAddButton);
			Controls.Add(PathLabel);
			Controls.Add(mxdFilePath);
			Controls.Add(folderPathsGroupBox);
			Controls.Add(multiUserRadioButton);
			Controls.Add(openProjectGroupBox);
			Controls.Add(singleUserRadioButton);
			Controls.Add(hintLabel);
			Controls.Add(useWorkspaceCheckBox);
			Controls.Add(userNameComboBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			Controls.Add(userNameLabel);
			Cursor = Cursors.Default;
			Name = "GalrovelLogonDialog";
			openProjectGroupBox.ResumeLayout(false);
			openProjectGroupBox.PerformLayout();
			folderPathsGroupBox.ResumeLayout(false);
			folderPathsGroupBox.PerformLayout();
			pnlServerPath.ResumeLayout(false);
			pnlServerPath.PerformLayout();
			((ISupportInitialize)logoPicture).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
