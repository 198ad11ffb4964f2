#if !IS_LEGACY_2012
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Dialogs;

namespace FOG.Project
{
    /// <summary>
    /// Dialog for copying projects.
    /// </summary>
    internal partial class CopyProjectDialog : StandardApplicationDialog
    {
        private const string CUT_PREFIX = "cut_";
        private const string COPY_PREFIX = "copy_"; 

        /// <summary>
        /// Provides path to add icon from embedded resources when 'add' button is enabled.
        /// </summary>
        private const string ENABLED_ADD_ICON_PATH = "FOG.Project.ProjectManagement.Dialogs.res.add.ico";

        /// <summary>
        /// Provides path to add icon from embedded resources when 'add' button is disabled.
        /// </summary>
        private const string DISABLED_ADD_ICON_PATH = "FOG.Project.ProjectManagement.Dialogs.res.addDisabled.ico";

        private readonly string m_noValueText;
        private readonly IFOGFileSystem m_fileSystem;
        private readonly IFogConfigurationManager m_configManager;
        private readonly ICalveNiaRepository m_repository;
        private readonly ICalveNia m_project;
        private string m_descriptionText;
        private string m_modelCatalogueDirName;
        private readonly string m_modelNamePrefix;
        private bool m_modelPathWrong;

        public CopyProjectDialog(ICalveNiaRepository repository, ICalveNia sourceProject, bool isCutProjectDialog)
        {
            m_noValueText = FOG.Common.Properties.Resources.NO_VALUE;
            m_descriptionText = string.Empty;
            m_modelCatalogueDirName = string.Empty;
            m_modelNamePrefix = string.Empty;
            this.InitializeComponent();

            this.m_repository = repository;
            this.m_configManager = repository.ConfigurationManager;
            this.m_project = sourceProject;
            this.m_fileSystem = new FogWorkspaceFileSystem(m_configManager);

            LoadDescriptionMultiEditBox();

            this.useWorkspaceCheckBox.Checked = repository.IsWorkspace;
            this.modelCatalogueAddButton.Enabled = repository.IsWorkspace;
            this.projectSelectPathButton.Visible = !repository.IsWorkspace;
            this.modelNameEditBox.Enabled = repository.IsWorkspace;

            if (repository.IsWorkspace)
            {
                LoadCityCombo();
            }

            if (repository.IsWorkspace)
            {
                ReloadModelCatalogueCombo(null);
            }

            if (isCutProjectDialog)
            {
                m_modelNamePrefix = CUT_PREFIX;
                this.Text = FOG.Common.Properties.Resources.CUT_PROJECT_TO;
            }
            else
            {
                m_modelNamePrefix = COPY_PREFIX;
                this.optionGroupBox.Visible = false;
            }

            #region User now select project after copy always

            bool isCopyLocationHidden = false;
            workspaceGroupBox.Visible = false;
            isCopyLocationHidden = true;

            if (isCopyLocationHidden || !isCutProjectDialog)
            {
                AnchorStyles tempAnchoring = projectGroupBox.Anchor;
                projectGroupBox.Anchor ^= projectGroupBox.Anchor & AnchorStyles.Bottom;

                int H = projectGroupBox.Location.Y;
                int W = projectGroupBox.Location.X;
                int difference = 0;
                if (!isCutProjectDialog)
                {
                    difference += optionGroupBox.Size.Height;
                }
                if (isCopyLocationHidden)
                {
                    difference += workspaceGroupBox.Size.Height;
                    H -= workspaceGroupBox.Height;
                }

                this.Size = this.MinimumSize = new Size(this.Size.Width, this.Size.Height - difference);


                projectGroupBox.Anchor = tempAnchoring;
                if (isCopyLocationHidden)
                {
                    projectGroupBox.Location = new Point(W, H);
                }
            }

            #endregion

            try
            {
                DirectoryInfo projDir = new DirectoryInfo(m_project.ProjectPath);
                if (projDir.Exists)
                {
                    string tempName = projDir.Name.Replace(CUT_PREFIX, "").Replace(COPY_PREFIX, "");
                    int loc = tempName.LastIndexOf('_');
                    if (loc > 0)
                    {
                        string after = tempName.Substring(loc + 1);
                        if (after.Length == 14)
                        {
                            long tempLong;
                            if (Int64.TryParse(after, out tempLong))
                            {
                                tempName = tempName.Substring(0, loc) + DateTime.Now.ToString("_yyyyMMddHHmmss");
                            }
                        }
                        else
                        {
                            tempName = tempName + DateTime.Now.ToString("_yyyyMMddHHmmss");
                        }
                    }
                    else
                    {
                        tempName = tempName + DateTime.Now.ToString("_yyyyMMddHHmmss");
                    }

                    modelNameEditBox.Text = m_modelNamePrefix + tempName;
                }
            }
            catch (Exception)
            {

            }
            UpdateModelFullPathEditBox();

            if (modelNameEditBox.Enabled)
            {
                modelNameEditBox.Select();
                modelNameEditBox.Focus();
            }
            else if (modelCatalogueComboBox.Enabled)
            {
                modelCatalogueComboBox.Select();
                modelCatalogueComboBox.Focus();
            }
            else if (cityComboBox.Enabled)
            {
                cityComboBox.Select();
                cityComboBox.Focus();
            }

            // DialogHelpCode
            this.DialogHelpCode = isCutProjectDialog ? FogHelpCodes.HelpCode_ProjectManagement_Project_Cut : FogHelpCodes.HelpCode_ProjectManagement_Project_Copy;
        }

        public CutProjectOptions CutOptions { get; set; }

        /// <summary>
        /// Gets or sets directory for project to copy.
        /// </summary>
        public DirectoryInfo NewProjectDir { get; private set; }

        public string ModelCatalogueDirName
        {
            get { return m_modelCatalogueDirName; }
        }

        public string DescriptionText
        {
            get { return m_descriptionText; }
        }

        public string ModelName
        {
            get { return modelNameEditBox.Text.Trim(); }
            set { modelNameEditBox.Text = value ?? string.Empty; }
        }


        private void LoadDescriptionMultiEditBox()
        {
            try
            {
                descriptionMultiEditBox.Text = m_project.Metadata.Description;
            }
            catch (Exception)
            {

            }
        }

        private void LoadCityCombo()
        {
            try
            {
                cityComboBox.Items.Clear();
                DirectoryInfo[] dirs = m_fileSystem.GetAllCityFolders(m_repository.WorkspaceDir.FullName);
                cityComboBox.Items.AddRange(dirs);
                string currentCatalog = m_project.Metadata.CityCatalogue;
                foreach (DirectoryInfo dir in dirs)
                {
                    if (dir.Name == currentCatalog)
                    {
                        cityComboBox.SelectedItem = dir;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                cityComboBox.Items.Clear();
            }
        }

        private void ReloadModelCatalogueCombo(FileSystemInfo newDir)
        {
            try
            {
                modelCatalogueComboBox.Items.Clear();
                DirectoryInfo[] catalogDirs = m_fileSystem.GetAllModelCatalogueFolders((DirectoryInfo)this.cityComboBox.SelectedItem);
                if (catalogDirs != null)
                {
                    modelCatalogueComboBox.Items.AddRange(catalogDirs);
                }
                string newCatalogueName = newDir != null ? newDir.Name : m_project.Metadata.ModelCatalogue;
                DirectoryInfo newCatalogueDir = null;
                if (catalogDirs != null)
                {
                    foreach (DirectoryInfo dir in catalogDirs)
                    {
                        if (dir.Name == newCatalogueName)
                        {
                            newCatalogueDir = dir;
                            break;
                        }
                    }
                }
                this.modelCatalogueComboBox.Enabled = m_repository.IsWorkspace;
                if (newCatalogueDir != null)
                {
                    modelCatalogueComboBox.SelectedItem = newCatalogueDir;
                }

                if (this.modelCatalogueComboBox.SelectedIndex < 0 && this.modelCatalogueComboBox.Items.Count > 0)
                {
                    this.modelCatalogueComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.modelCatalogueComboBox.Enabled = false;
                modelCatalogueComboBox.Items.Clear();
            }
        }

        private void UpdateModelFullPathEditBox()
        {
            try
            {
                if (!this.m_repository.IsWorkspace)
                {
                    if (NewProjectDir != null)
                    {
                        projectFullPathTextBox.Text = Path.Combine(NewProjectDir.FullName, modelNameEditBox.Text);
                        projectFullPathTextBox.Text = projectFullPathTextBox.Text.Replace(@":\\", @":\");
                    }
                    else
                    {
                        projectFullPathTextBox.Text = m_noValueText;
                    }
                }
                else
                {
                    DirectoryInfo catalogDir = (DirectoryInfo)modelCatalogueComboBox.SelectedItem;
                    if (catalogDir != null)
                    {
                        projectFullPathTextBox.Text = Path.Combine(catalogDir.FullName, modelNameEditBox.Text);
                        projectFullPathTextBox.Text = projectFullPathTextBox.Text.Replace(@":\\", @":\");
                    }
                }
                UpdateOkButtonState();
            }
            catch (Exception)
            {
                projectFullPathTextBox.Text = m_noValueText;
            }
        }

        private void UpdateOkButtonState()
        {
            if (useWorkspaceCheckBox.Checked)
            {
                okButton.Enabled = !m_modelPathWrong && modelNameEditBox.Text.Length > 0 && modelNameEditBox.Enabled;
            }
            else
            {
                okButton.Enabled = NewProjectDir != null && NewProjectDir.Exists && modelNameEditBox.Text.Length > 0 && modelNameEditBox.Enabled;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            this.CutOptions = new CutProjectOptions()
            {
                IncludeCatchments = this.optionGroupBox.Visible && this.includeCatchmentsCheckBox.Checked,
                IncludeConnectionPoints = this.optionGroupBox.Visible && this.includeConnectionPointCheckBox.Checked,
            };
        }

        private void modelCatalogueComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            modelNameEditBox_TextChanged(modelNameEditBox, EventArgs.Empty);
        }

        private void cityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            modelNameEditBox_TextChanged(modelNameEditBox, EventArgs.Empty);
        }

        private void modelNameEditBox_TextChanged(object sender, EventArgs e)
        {
            if (modelNameEditBox.TextLength > 0)
            {
                if (FileSystemContext.Default.IsFileNameValid(modelNameEditBox.Text))
                {
                    toolTip.Hide(modelNameEditBox);
                    toolTip.SetToolTip(modelNameEditBox, string.Empty);
                    modelNameEditBox.ClearUndo();
                }
                else
                {
                    Point tooltipPosition = modelNameEditBox.GetPositionFromCharIndex(modelNameEditBox.SelectionStart);
                    tooltipPosition.Offset(0, modelNameEditBox.Height);
                    modelNameEditBox.Undo();
                    toolTip.Show(Resources.WRONG_CHAR_TEXT, modelNameEditBox, tooltipPosition);
                }
            }
            UpdateModelFullPathEditBox();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(projectFullPathTextBox.Text);
                if (dir.Exists && modelNameEditBox.Text.Length > 0)
                {
                    modelNameEditBox.BackColor = Color.Red;
                    modelNameEditBox.ForeColor = Color.White;
                    toolTip.Show(Resources.MODEL_WITH_THIS_NAME_EXISTS, modelNameEditBox);
                    m_modelPathWrong = true;
                }
                else
                {
                    modelNameEditBox.BackColor = Color.Empty;
                    modelNameEditBox.ForeColor = Color.Empty;
                    m_modelPathWrong = false;
                }
            }
            catch (Exception)
            {
                modelNameEditBox.BackColor = Color.Empty;
                modelNameEditBox.ForeColor = Color.Empty;
                m_modelPathWrong = false;
            }

            UpdateOkButtonState();
        }

        private void modelCatalogueAddButton_EnabledChanged(object sender, EventArgs e)
        {
            SetButtonBackgroundImageFromResources(modelCatalogueAddButton,
                modelCatalogueAddButton.Enabled ? ENABLED_ADD_ICON_PATH : DISABLED_ADD_ICON_PATH);
        }

        private void modelCatalogueAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (EnterStringValueForm enterName = new EnterStringValueForm(FOG.Common.Properties.Resources.NEW_MODEL_CATALOGUE_NAME, modelCatalogueAddButton))
                {
                    if (enterName.ShowDialog(m_project.OwnerHWnd) == DialogResult.OK)
                    {
                        ReloadModelCatalogueCombo(m_fileSystem.CreateModelCatalogueFolder((DirectoryInfo)this.cityComboBox.SelectedItem, enterName.valueTextBox.Text));
                    }
                    modelNameEditBox_TextChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void projectSelectPathButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                folderBrowser.Description = Resources.SELECT_FOLDER_FOR_COPY;
                folderBrowser.ShowNewFolderButton = true;
                folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
                if (folderBrowser.ShowDialog(m_project.OwnerHWnd) == DialogResult.OK)
                {
                    try
                    {
                        NewProjectDir = new DirectoryInfo(folderBrowser.SelectedPath);
                        modelNameEditBox.Enabled = true;
                    }
                    catch (Exception)
                    {
                        NewProjectDir = null;
                        modelNameEditBox.Enabled = false;
                    }
                }
                modelNameEditBox_TextChanged(this, EventArgs.Empty);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                m_modelCatalogueDirName = modelCatalogueComboBox.Text;
                m_descriptionText = descriptionMultiEditBox.Text.Replace("\r\n", " ");
            }
            catch (Exception)
            {
                m_modelCatalogueDirName = "";
            }

            try
            {
                if (!useWorkspaceCheckBox.Checked)
                {
                    NewProjectDir = m_fileSystem.CreateNewModelDatabaseDirectory(Path.Combine(NewProjectDir.FullName, modelNameEditBox.Text)).Parent;
                }
                else
                {
                    NewProjectDir = m_fileSystem.CreateNewModelDatabaseDirectory(Path.Combine(((DirectoryInfo)modelCatalogueComboBox.SelectedItem).FullName, modelNameEditBox.Text)).Parent;
                }
            }
            catch (Exception ex)
            {
                m_fileSystem.UndoDirectoryCreation();
                CommonUtils.ShowErrorMessage(this, ex.ToString());
                this.DialogResult = DialogResult.None;
                return;
            }
            m_fileSystem.AcceptDirectoryCreation();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            m_fileSystem.UndoDirectoryCreation();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
    }

    /// <summary>
    /// Dialog for catalogues.
    /// </summary>
    public partial class EnterStringValueForm : StandardApplicationDialog
    {
        public EnterStringValueForm(string prompt, Control parent)
        {
            this.InitializeComponent();
            Location = new Point(parent.PointToScreen(parent.Location).X - parent.Left - Size.Width / 2,
                                 parent.PointToScreen(parent.Location).Y - parent.Top - Size.Height / 2);
            promptLabel.Text = prompt;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && !Modal)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    cancelButton.PerformClick();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    okButton.PerformClick();
                }
            }
        }
    }
}
#endif
