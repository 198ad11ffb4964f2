/*
 * A WinForms control where the user chooses whether a project opens at logon and how: a checkbox,
 * four radio buttons mapped to CalveNiaOpeningOnLogonWay values, and a list of recent projects.
 * Assigning Mediator binds these controls to properties of FogLogonUserSettingsAdapter, so the
 * mediator's current item is the state they share. ShowMxdPath instead hides the group box and
 * shows the current mxd path read from ProjectRepository, so the repository must be set before
 * ShowMxdPath is set to true. The dialog calls the Update and Activate helpers to keep enabled
 * states consistent, and a double-click on the list triggers the parent dialog's OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq.Expressions;
using System.Resources;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;

namespace FOG.Project.ProjectManagement.Dialogs
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class OpenProjectControl : UserControl
    {
        /// <summary>
        /// Read only by ShowMxdPath.
        /// </summary>
        private ICalveNiaRepository m_projectRepository;
        /// <summary>
        /// Set through Mediator; UpdateRecentProjectsListControl tolerates null here,
        /// UpdateWorkspaceDependentControls does not when it has to reset the radio choice.
        /// </summary>
        private FogDataItemControlMediator<FogLogonUserSettingsAdapter> m_mediator;

        private IContainer components;
        private Label PathLabel;
        private TextBox mxdFilePath;
        private GroupBox openProjectGroupBox;
        private RadioButton openRecentProjectFromListRadioButton;
        private CheckBox openProjectCheckBox;
        private ListView recentProjectListView;
        private ColumnHeader recentProjectName;
        private ColumnHeader recentProjectPath;
        private RadioButton openWorkspaceRadioButton;
        private RadioButton openLastProjectRadioButton;
        private RadioButton createNewProjectRadioButton;

        public ICalveNiaRepository ProjectRepository
        {
            set { m_projectRepository = value; }
        }

        public OpenProjectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers every binding on the assigned mediator, so this must be set before the
        /// mediator loads an item or the helpers below read it.
        /// </summary>
        public FogDataItemControlMediator<FogLogonUserSettingsAdapter> Mediator
        {
            set
            {
                m_mediator = value;

                m_mediator.BindCheckBoxToProperty
                    (
                        openProjectCheckBox,
                        (box, settings) => box.Checked = settings.ShouldOpenProjectOnLogon,
                        (box, settings) => settings.ShouldOpenProjectOnLogon = box.Checked,
                        settings => settings.ShouldOpenProjectOnLogon
                    );

                // Pairs each radio button with one enum value; the extracter, setter and member
                // expression all target OpeningOnLogonWay.
                m_mediator.Bind
                    (new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>
                        (new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue[]
                        {
                            new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue{Button = openWorkspaceRadioButton, Value = CalveNiaOpeningOnLogonWay.FromWorkspace},
                            new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue{Button = openRecentProjectFromListRadioButton, Value = CalveNiaOpeningOnLogonWay.FromProjectList},
                            new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue{Button = openLastProjectRadioButton, Value = CalveNiaOpeningOnLogonWay.Recent},
                            new FogEnumerationRadioButtonsBinding<FogLogonUserSettingsAdapter, CalveNiaOpeningOnLogonWay>.RadioButtonBindingToValue{Button = createNewProjectRadioButton, Value = CalveNiaOpeningOnLogonWay.CreateNew}
                        }
                        ) {
                            ValueExtracter = settings => settings.OpeningOnLogonWay,
                            ValueSetter = (settings, way) => settings.OpeningOnLogonWay = way,
                            ItemMemberExpression = settings => settings.OpeningOnLogonWay
                        }
                    );

                // Selection is matched on the path in the second column, not on the project name,
                // so two projects with the same name stay distinct.
                m_mediator.Bind
                    (new FogListViewBinding<FogLogonUserSettingsAdapter>(recentProjectListView) {
                        ControlSetter = (view, settings) =>
                        {
                            // Selects every row whose path equals SelectedProjectPathInList and
                            // clears the selection on the others; rows without a path column are
                            // left as they are.
                            for (int i = 0; i < view.Items.Count; i++)
                            {
                                ListViewItem item = view.Items[i];
                                if (item.SubItems.Count >= 2)
                                {
                                    string projectMxdPath = item.SubItems[1].Text;

                                    item.Selected = projectMxdPath == settings.SelectedProjectPathInList;
                                }
                            }
                        },

                        ControlGetter = (view, settings) =>
                        {
                            // With nothing selected the setting keeps its previous value instead
                            // of becoming null.
                            if (view.SelectedItems.Count > 0)
                            {
                                ListViewItem selectedItem = view.SelectedItems[0];

                                if (selectedItem.SubItems.Count < 2)
                                {
                                    settings.SelectedProjectPathInList = null;
                                }
                                else
                                {
                                    settings.SelectedProjectPathInList = selectedItem.SubItems[1].Text;
                                }
                            }
                        },
                        ItemMemberExpression = settings => settings.SelectedProjectPathInList
                    });

                // A second binding on the same list view, driven by RecentProjects, rebuilds the
                // rows whenever that property is pushed to the control.
                m_mediator.Bind
                    (new FogListViewBinding<FogLogonUserSettingsAdapter>(recentProjectListView) {
                        ControlSetter = PopulateRecentProjectsList,
                        ItemMemberExpression = settings => settings.RecentProjects
                    });
            }
        }

        public GroupBox OpenProjectGroup
        {
            get { return this.openProjectGroupBox; }
        }

        public ListView RecentProjectList
        {
            get { return this.recentProjectListView; }
        }

        public RadioButton OpenWorkspaceRadioButton
        {
            get { return this.openWorkspaceRadioButton; }
        }

        /// <summary>
        /// Walks the array backwards so the last element becomes the top row, e.g. [A, B, C] is
        /// shown as C, B, A, and C's path becomes the selected path. A null or empty array only
        /// clears the rows and leaves the selected path and Enabled unchanged.
        /// </summary>
        private static void PopulateRecentProjectsList(ListView listView, FogLogonUserSettingsAdapter settings)
        {
            // Suspends repainting while the rows are cleared and re-added; EndUpdate below
            // repaints once.
            listView.BeginUpdate();
            listView.Items.Clear();

            IFogRecentProject[] recentProjects = settings.RecentProjects;
            if (recentProjects != null && recentProjects.Length > 0)
            {
                for (int projectIndex = recentProjects.Length - 1; projectIndex >= 0; projectIndex--)
                {
                    IFogRecentProject recentProject = recentProjects[projectIndex];
                    ListViewItem listItem = listView.Items.Add(recentProject.Name);
                    listItem.SubItems.Add(recentProject.MxdFilePath);
                }

                if (listView.Items.Count > 0)
                {
                    // Writes into the settings from inside a control setter, choosing the top row
                    // so it matches the selection binding.
                    settings.SelectedProjectPathInList = recentProjects[recentProjects.Length - 1].MxdFilePath;
                }
                else
                {
                    listView.Enabled = false;
                    settings.SelectedProjectPathInList = null;
                }
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// True shows the read-only path and shrinks the control by the group box height plus 10;
        /// for example, Height 300 and a group box of 200 give a new Height of 90 and a minimum
        /// height of 86. False shows the group box and grows it by the text box height plus 10.
        /// </summary>
        public bool ShowMxdPath
        {
            set
            {
                if (value)
                {
                    // A null current mxd file is shown as an empty box.
                    mxdFilePath.Text = m_projectRepository.ConfigurationManager.CurrentMxdFile ?? string.Empty;
                    int newHeight = this.Height - openProjectGroupBox.Height - 10;
                    this.MinimumSize = new System.Drawing.Size(this.Width, newHeight - 4);
                    this.Height = newHeight;
                    openProjectGroupBox.Visible = false;
                    PathLabel.Visible = true;
                    mxdFilePath.Visible = true;
                }
                else
                {
                    openProjectGroupBox.Visible = true;
                    openProjectGroupBox.Height += mxdFilePath.Height + 10;
                    PathLabel.Visible = false;
                    mxdFilePath.Visible = false;
                }
            }
        }

        /// <summary>
        /// Does the same as setting ShowMxdPath to false.
        /// </summary>
        public void SetExceptionStyle()
        {
            openProjectGroupBox.Visible = true;
            openProjectGroupBox.Height += mxdFilePath.Height + 10;
            PathLabel.Visible = false;
            mxdFilePath.Visible = false;
        }
        
        /// <summary>
        /// The list is enabled only when a project opens at logon and the chosen way is
        /// FromProjectList; with no mediator or no item, nothing changes.
        /// </summary>
        public void UpdateRecentProjectsListControl()
        {
            if (m_mediator != null && m_mediator.CurrentItem != null)
            {
                ActivateRecentProjectsList (m_mediator.CurrentItem.ShouldOpenProjectOnLogon
                    && m_mediator.CurrentItem.OpeningOnLogonWay == CalveNiaOpeningOnLogonWay.FromProjectList);
            }
        }

        public void ActivateRecentProjectsList(bool select)
        {
            recentProjectListView.Enabled = select;
            // A disabled list hides its highlight when it loses focus; an enabled one keeps the
            // selection visible.
            recentProjectListView.HideSelection = !recentProjectListView.Enabled;

            // An empty list is enabled or disabled but never given focus.
            if (recentProjectListView.Items.Count == 0)
                return;

            if (select)
            {
                recentProjectListView.Select();
                recentProjectListView.Focus();
            }
        }

        /// <summary>
        /// Gives the name column a third of the width minus 5 and the path column two thirds, in
        /// integer pixels; a width of 300 gives 95 and 200.
        /// </summary>
        public void ResizeProjectList()
        {
            if (this.recentProjectListView != null)
            {
                int firstHeaderSize;
                int secondHeaderSize;
                firstHeaderSize = (this.recentProjectListView.Size.Width / 3 - 5);
                secondHeaderSize = (this.recentProjectListView.Size.Width * 2 / 3);
                this.recentProjectListView.Columns[0].Width = firstHeaderSize;
                this.recentProjectListView.Columns[1].Width = secondHeaderSize;
            }
        }

        /// <summary>
        /// The checkbox gates all four radio buttons; the list option also needs at least one row.
        /// </summary>
        private void openProjectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.openLastProjectRadioButton.Enabled = openProjectCheckBox.Checked;
            this.openRecentProjectFromListRadioButton.Enabled = openProjectCheckBox.Checked && (recentProjectListView.Items.Count != 0);
            this.openWorkspaceRadioButton.Enabled = openProjectCheckBox.Checked;
            this.createNewProjectRadioButton.Enabled = openProjectCheckBox.Checked;
        }

        /// <summary>
        /// Parent must be a LogonDialogBase; the cast throws otherwise.
        /// </summary>
        private void recentProjectListView_DoubleClick(object sender, EventArgs e)
        {
            ((LogonDialogBase)this.Parent).PerformOkClick();
        }

        /// <summary>
        /// Same gating as the checkbox handler, except that the last-project option is also
        /// disabled while a workspace is used.
        /// </summary>
        public void UpdateWorkspaceDependentControls(bool useWorkspace)
        {
            this.openWorkspaceRadioButton.Enabled = openProjectCheckBox.Checked;
            this.openLastProjectRadioButton.Enabled = (!useWorkspace) && (openProjectCheckBox.Checked);
            this.openRecentProjectFromListRadioButton.Enabled = openProjectCheckBox.Checked && (recentProjectListView.Items.Count != 0);
            this.createNewProjectRadioButton.Enabled = openProjectCheckBox.Checked;

            // If the list option has just become unavailable while chosen, the setting falls back
            // to Recent; m_mediator and its current item must then be non-null.
            if (!openRecentProjectFromListRadioButton.Enabled && openRecentProjectFromListRadioButton.Checked)
            {
                m_mediator.CurrentItem.OpeningOnLogonWay = CalveNiaOpeningOnLogonWay.Recent;
            }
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
        /// The list starts with four rows taken from resources, which PopulateRecentProjectsList
        /// clears. The checkbox and the last-project option start checked, and the path label and
        /// box sit outside the group box, on the control itself.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OpenProjectControl));
            this.PathLabel = new Label();
            this.mxdFilePath = new TextBox();
            this.openProjectGroupBox = new GroupBox();
            this.createNewProjectRadioButton = new RadioButton();
            this.openRecentProjectFromListRadioButton = new RadioButton();
            this.openProjectCheckBox = new CheckBox();
            this.recentProjectListView = new ListView();
            this.recentProjectName = new ColumnHeader();
            this.recentProjectPath = new ColumnHeader();
            this.openWorkspaceRadioButton = new RadioButton();
            this.openLastProjectRadioButton = new RadioButton();
            this.openProjectGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PathLabel
            // 
            resources.ApplyResources(this.PathLabel, "PathLabel");
            this.PathLabel.Name = "PathLabel";
            // 
            // mxdFilePath
            // 
            resources.ApplyResources(this.mxdFilePath, "mxdFilePath");
            this.mxdFilePath.Name = "mxdFilePath";
            this.mxdFilePath.ReadOnly = true;
            // 
            // openProjectGroupBox
            // 
            this.openProjectGroupBox.Controls.Add(this.createNewProjectRadioButton);
            this.Controls.Add(this.PathLabel);
            this.openProjectGroupBox.Controls.Add(this.openRecentProjectFromListRadioButton);
            this.Controls.Add(this.mxdFilePath);
            this.openProjectGroupBox.Controls.Add(this.openProjectCheckBox);
            this.openProjectGroupBox.Controls.Add(this.recentProjectListView);
            this.openProjectGroupBox.Controls.Add(this.openWorkspaceRadioButton);
            this.openProjectGroupBox.Controls.Add(this.openLastProjectRadioButton);
            resources.ApplyResources(this.openProjectGroupBox, "openProjectGroupBox");
            this.openProjectGroupBox.Name = "openProjectGroupBox";
            this.openProjectGroupBox.TabStop = false;
            // 
            // createNewProjectRadioButton
            // 
            resources.ApplyResources(this.createNewProjectRadioButton, "createNewProjectRadioButton");
            this.createNewProjectRadioButton.Name = "createNewProjectRadioButton";
            this.createNewProjectRadioButton.UseVisualStyleBackColor = true;
            // 
            // openRecentProjectFromListRadioButton
            // 
            resources.ApplyResources(this.openRecentProjectFromListRadioButton, "openRecentProjectFromListRadioButton");
            this.openRecentProjectFromListRadioButton.Name = "openRecentProjectFromListRadioButton";
            this.openRecentProjectFromListRadioButton.UseVisualStyleBackColor = true;
            // 
            // openProjectCheckBox
            // 
            resources.ApplyResources(this.openProjectCheckBox, "openProjectCheckBox");
            this.openProjectCheckBox.Checked = true;
            this.openProjectCheckBox.CheckState = CheckState.Checked;
            this.openProjectCheckBox.Name = "openProjectCheckBox";
            this.openProjectCheckBox.UseVisualStyleBackColor = true;
            this.openProjectCheckBox.CheckedChanged += new EventHandler(this.openProjectCheckBox_CheckedChanged);
            // 
            // recentProjectListView
            // 
            resources.ApplyResources(this.recentProjectListView, "recentProjectListView");
            this.recentProjectListView.Columns.AddRange(new ColumnHeader[] {
                this.recentProjectName,
                this.recentProjectPath});
            this.recentProjectListView.FullRowSelect = true;
            this.recentProjectListView.GridLines = true;
            this.recentProjectListView.HeaderStyle = ColumnHeaderStyle.None;
            this.recentProjectListView.Items.AddRange(new ListViewItem[] {
                ((ListViewItem)(resources.GetObject("recentProjectListView.Items"))),
                ((ListViewItem)(resources.GetObject("recentProjectListView.Items1"))),
                ((ListViewItem)(resources.GetObject("recentProjectListView.Items2"))),
                ((ListViewItem)(resources.GetObject("recentProjectListView.Items3")))});
            this.recentProjectListView.MultiSelect = false;
            this.recentProjectListView.Name = "recentProjectListView";
            this.recentProjectListView.ShowGroups = false;
            this.recentProjectListView.ShowItemToolTips = true;
            this.recentProjectListView.UseCompatibleStateImageBehavior = false;
            this.recentProjectListView.View = View.Details;
            this.recentProjectListView.DoubleClick += new EventHandler(this.recentProjectListView_DoubleClick);
            // 
            // recentProjectName
            // 
            resources.ApplyResources(this.recentProjectName, "recentProjectName");
            // 
            // recentProjectPath
            // 
            resources.ApplyResources(this.recentProjectPath, "recentProjectPath");
            // 
            // openWorkspaceRadioButton
            // 
            resources.ApplyResources(this.openWorkspaceRadioButton, "openWorkspaceRadioButton");
            this.openWorkspaceRadioButton.Name = "openWorkspaceRadioButton";
            this.openWorkspaceRadioButton.UseVisualStyleBackColor = true;
            // 
            // openLastProjectRadioButton
            // 
            resources.ApplyResources(this.openLastProjectRadioButton, "openLastProjectRadioButton");
            this.openLastProjectRadioButton.Checked = true;
            this.openLastProjectRadioButton.Name = "openLastProjectRadioButton";
            this.openLastProjectRadioButton.TabStop = true;
            this.openLastProjectRadioButton.UseVisualStyleBackColor = true;
            // 
            // OpenProjectControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.openProjectGroupBox);
            this.Name = "OpenProjectControl";
            this.openProjectGroupBox.ResumeLayout(false);
            this.openProjectGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
