/*
 * Shows the repository's projects in a grid so the user can pick one to open or, in server mode,
 * to download, narrowing the list with a "Last User" combo filter and adding or removing projects.
 * The constructor builds the columns, loads every repository project into both the full and the
 * displayed list, builds the filter combos from them, applies filters and sorting, and then sets a
 * starting selection. Grid clicks and keys call UpdateStatus to decide whether OK and Delete are
 * enabled. Filter combos record their choice in an applied-filter map before the grid is filtered
 * again. In server mode, closing with OK is refused unless the project's metadata version is empty
 * or equals MASTER_TEXT.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;

#endregion

namespace FOG.Project
{
    /// <summary>
    ///     Executes projects open on PC dialog.
    /// </summary>
    internal class EvdaniaOpenProjectDialog : AbstractLoadProjectDialog
    {
        #region Private Fields

        /// <summary>
        /// Task identifiers stored in m_taskID; the download one replaces the open one when the
        /// dialog runs in server mode.
        /// </summary>
        private const string OPEN_TASK_ID = "Open project dialog";
        private const string DOWNLOAD_TASK_ID = "Download dialog";
        /// <summary>
        /// Set only by the three-argument constructor; it switches the help code, the rule for
        /// enabling OK and Delete, and the master-version check on closing.
        /// </summary>
        private bool m_serverMode;

        /// <summary>
        /// Index of the grid column named "Model Path", recorded in OnColumnAdded; it stays -1 when
        /// no such column exists, and SelectProjectByMxdPath then matches no row.
        /// </summary>
        private int m_mxdFilePathColumnIndex = -1;

        /// <summary>
        /// Filters whose combo shows an entry other than the first, keyed by metadata field name so
        /// each field appears at most once.
        /// </summary>
        private Dictionary<string, Filter> m_appliedFilters;

        private IContainer components;

        #endregion

        #region Constructor

        public EvdaniaOpenProjectDialog()
        {
            // Set before InitializeComponent so a task id is in place from the start; server mode
            // replaces it later.
            m_taskID = OPEN_TASK_ID;

            InitializeComponent();
            m_appliedFilters = new Dictionary<string, Filter>();

            // Hands the designer grid to the base class, which fills and filters it through
            // ProjectGrid.
            ProjectGrid = dgvProjectTable;
            DialogHelpCode = FogHelpCodes.OpenProjectForm;
        }

        public EvdaniaOpenProjectDialog(IFOGRepository repository, string caption, bool serverMode) : this()
        {
            // The repository must be set before PrepareColumnsForMetadataFields, which reads its
            // configuration manager.
            m_repository = repository;
            m_serverMode = serverMode;
            if (m_serverMode)
            {
                m_taskID = DOWNLOAD_TASK_ID;
                DialogHelpCode = FogHelpCodes.DownloadProjectForm;
            }
            Text = caption;

            // Prepare columns
            PrepareColumnsForMetadataFields();

            // The order matters: filters are set up after the columns exist, the project lists are
            // loaded (which also reloads the filter values), and only then are filters and sorting
            // applied to the grid.
            InitializeFilters();
            ReloadAllProjectsList();
            ApplyFilters();
            ApplyDefaultSorting();
            // Put valid status
            UpdateStatus();
            // When the base class has not already picked a row, the first row is selected; with an
            // empty grid both OK and Delete are disabled so nothing can be confirmed or removed.
            if (!m_selectionPerformed)
            {
                if (dgvProjectTable.Rows.Count > 0)
                {
                    dgvProjectTable.Rows[0].Selected = true;
                    dgvProjectTable.CurrentCell = dgvProjectTable.Rows[0].Cells[0];
                    UpdateStatus();
                }
                else
                {
                    btnDeleteProject.Enabled = false;
                    btnOK.Enabled = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Gives the base class OpenFilter instances so each filter can remember its last chosen
        /// value.
        /// </summary>
        protected override Filter CreateSpecificFilter()
        {
            return new OpenFilter();
        }

        /// <summary>
        /// Selects the first grid row whose "Model Path" cell text equals mxdPath exactly, using a
        /// case-sensitive comparison, and then refreshes the buttons. An empty path, a missing
        /// column, or a row whose cell cannot be read is skipped without any message.
        /// </summary>
        private void SelectProjectByMxdPath(string mxdPath)
        {
            try
            {
                if (!String.IsNullOrEmpty(mxdPath))
                {
                    foreach (DataGridViewRow row in dgvProjectTable.Rows)
                    {
                        try
                        {
                            if (m_mxdFilePathColumnIndex < 0 || m_mxdFilePathColumnIndex >= row.Cells.Count)
                            {
                                continue;
                            }
                            string pathValue = row.Cells[m_mxdFilePathColumnIndex].Value.ToString();
                            if (pathValue == mxdPath)
                            {
                                SelectedProjectIndex = row.Index;
                                UpdateStatus();
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region Private Methods

        /// <summary>
        /// Only the "Last User" metadata field gets a combo filter.
        /// </summary>
        private void InitializeFilters()
        {
            InitializeFilterCombobox(cmbUserFilter, "Last User");
        }

        /// <summary>
        /// Chooses which projects fill a filter's value list. When this filter is the only one
        /// applied, all projects are used, so its own selection does not narrow its own choices;
        /// otherwise only the displayed projects are used. Example: with only "Last User" applied,
        /// its combo still lists every user.
        /// </summary>
        protected override IEnumerable<ICalveNia> GetCurrentProjects(Filter filter)
        {
            if (m_appliedFilters.Count == 1 && m_appliedFilters.ContainsKey(filter.MetadataFieldName))
            {
                return m_allProjects;
            }
            return m_displayedProjects;
        }

        /// <summary>
        /// Restores a combo after its values are reloaded. The remembered value is used if it is
        /// still listed, then the filter's FirstValue, and otherwise the first entry. The
        /// remembered value is updated only in the last two cases, since in the first case it is
        /// already the value shown.
        /// </summary>
        protected override void OnFilterReloaded(Filter filter, ComboBox combo)
        {
            OpenFilter typedFilter = (OpenFilter)filter;
            if (typedFilter.LastSelectedValue != null && HasFilterValue(combo, typedFilter.LastSelectedValue))
            {
                SetSelectedFilterComboboxValue(combo, typedFilter.LastSelectedValue);
                return;
            }
            else if (HasFilterValue(combo, filter.FirstValue))
            {
                SetSelectedFilterComboboxValue(combo, filter.FirstValue);
            }
            else
            {
                combo.SelectedIndex = 0;
            }
            typedFilter.LastSelectedValue = GetSelectedFilterComboboxValue(combo);
        }

        private void ReloadFilters()
        {
            ReloadFilters(null);
        }

        /// <summary>
        /// Rebuilds both lists from the repository in index order, so the displayed list is
        /// unfiltered until ApplyFilters runs, and then rebuilds the filter combos from them.
        /// </summary>
        private void ReloadAllProjectsList()
        {
            m_allProjects.Clear();
            m_displayedProjects.Clear();
            for (int i = 0; i < m_repository.ProjectsCount; i++)
            {
                ICalveNia item = m_repository.GetProject(i);
                m_displayedProjects.Add(item);
                m_allProjects.Add(item);
            }
            ReloadFilters();
        }

        private void ApplyFilters()
        {
            ApplyFilters(null);
        }

        private void ApplyFilters(ComboBox activeComboBox)
        {
            ApplyFilters(activeComboBox, btnResetFilters);
        }

        /// <summary>
        /// Refreshes the count label and decides whether OK and Delete are enabled; both need a
        /// selected project. Outside server mode they are enabled when the displayed list is
        /// non-empty, no project is current, or the selection's MXD path differs from the current
        /// one. In server mode a non-empty displayed list is enough, and any exception disables
        /// both.
        /// </summary>
        protected override void UpdateStatus()
        {
            try
            {
                UpdateGridStatus(lblProjectCount);
                ICalveNia selProject = GetSelectedProject();
                if(selProject != null)
                {
                    if(!m_serverMode)
                    {
                        btnOK.Enabled = btnDeleteProject.Enabled = (m_displayedProjects.Count > 0 || (m_repository.CurrentProject == null || m_repository.CurrentProject.MxdFilePath != selProject.MxdFilePath));
                    }
                    else
                    {
                        btnOK.Enabled = btnDeleteProject.Enabled = (m_displayedProjects.Count > 0);
                    }
                }
                else
                {
                    btnOK.Enabled = btnDeleteProject.Enabled = false;
                }
            }
            catch (Exception) 
            {
                btnOK.Enabled = false;
                btnDeleteProject.Enabled = false;
            }
        }

        /// <summary>
        /// Called for each added column; records where the "Model Path" column is so
        /// SelectProjectByMxdPath can read it.
        /// </summary>
        protected override void OnColumnAdded(int index)
        {
            if (dgvProjectTable.Columns[index].Name == "Model Path")
                m_mxdFilePathColumnIndex = index;
        }

        /// <summary>
        /// After the base class creates the columns, hides every column whose Tag is not one of the
        /// listed metadata field names; a column with no Tag is hidden as well.
        /// </summary>
        protected override void PrepareColumnsForMetadataFields()
        {
            base.PrepareColumnsForMetadataFields();
            var tableStructure = m_repository.ConfigurationManager.MetadataTableStructure;
            List<string> visiblefields = new List<string>
                {
                    "Model (Folder) Name",
                    "Last User",
                    "Last Modified",
                    "Description",
                    "Model Path",
                    "Map Spatial Reference",
                    "Build",
                };

            for (int colIndex = 0; colIndex < ProjectGrid.Columns.Count; colIndex++)
            {
                if (!visiblefields.Contains(((string)ProjectGrid.Columns[colIndex].Tag)))
                {
                    ProjectGrid.Columns[colIndex].Visible = false;
                }
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Refreshes the button state first and stops if Delete is disabled. The currently open
        /// project is refused with a warning. Any other project is removed from the repository,
        /// from both lists and from the grid, and the selection index is set back to the removed
        /// row's position.
        /// </summary>
        private void btnDeleteProject_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateStatus();
                if (!btnDeleteProject.Enabled) { return; }

                ICalveNia projectToRemove = GetSelectedProject();
                int projectToRemoveIndex = SelectedProjectIndex;
                if (IsCurrentProjectToBeRemoved(projectToRemove))
                {
                    CommonUtils.ShowWarningMessage(this, Resources.YOU_CANT_REMOVE_CURRENT_PROJECT);
                }
                else 
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        // The repository is updated first; if it throws, the lists and grid stay
                        // unchanged and the outer handlers show the message.
                        m_repository.RemoveProjectFromProjectList(projectToRemove);
                        m_allProjects.Remove(projectToRemove);
                        m_displayedProjects.Remove(projectToRemove);
                        dgvProjectTable.Rows.RemoveAt(projectToRemoveIndex);
                        // Reuses the removed row's index, which now refers to the row that
                        // followed it.
                        SelectedProjectIndex = projectToRemoveIndex;
                        UpdateStatus();
                        dgvProjectTable.Select();
                        dgvProjectTable.Focus();
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
            catch (ProjectManagement.CalveNiaManagementWarningException ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
            catch (Exception ex) 
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Determines whether the project is the currently open one. If so, the user cannot remove it from the project list.
        /// </summary>
        /// <param name="project">Project which shall be removed from the project list</param>
        /// <returns>Flag, which indicates if the project is the currently open project</returns>
        private bool IsCurrentProjectToBeRemoved(ICalveNia project)
        {
            // Projects are matched by MXD file path, not by reference.
            return m_repository.CurrentProject != null && m_repository.CurrentProject.MxdFilePath == project.MxdFilePath;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// SelectedProject is set before Close so the FormClosing handler can check it in server
        /// mode.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {                                    
            DialogResult = DialogResult.OK;
            SelectedProject = GetSelectedProject();
            SaveFilters();
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void btnOpenProject_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.AddExtension = false;
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.DefaultExt = "*.mxd";
                ofd.DereferenceLinks = true; ;
                ofd.Multiselect = false;
                ofd.Title = Resources.OPEN_PROJECT;
                // The file dialog starts in the folder of the repository's last project, if there
                // is one.
                if (m_repository.ProjectsCount != 0)
                {
                    ofd.InitialDirectory = m_repository.GetProject(m_repository.ProjectsCount - 1).ProjectPath;
                }
                ofd.Filter = Resources.MAP_DOCUMENT_FILTER;
                ofd.RestoreDirectory = true;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // A path already in the repository only shows a warning. Otherwise loading is
                    // attempted and any error is reported; then the list is rebuilt and filtered
                    // whether or not loading succeeded, and the new path is selected.
                    if (!m_repository.Contains(ofd.FileName))
                    {
                        try
                        {
                            m_repository.LoadProject(ofd.FileName);
                        }
                        catch (UnknownProjectTypeException ex)
                        {
                            CommonUtils.ShowErrorMessage(this, Resources.CANT_LOAD_PROJECT + " " + ex.Message);
                        }
                        catch (ProjectManagement.CalveNiaLoadingException ex)
                        {
                            CommonUtils.ShowErrorMessage(this, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.ShowErrorMessage(this, ex.ToString());
                        }
                        ReloadAllProjectsList();
                        ApplyFilters();
                        SelectProjectByMxdPath(ofd.FileName);
                    }
                    else
                    {
                        CommonUtils.ShowWarningMessage(this, Resources.ERROR_OPEN_PROJECT_EXISTS);
                    }
                }
            }
        }

        private void dgvProjectTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// Only a left double-click on a real cell (header clicks have index -1) confirms, and only
        /// if OK is still enabled after the state is refreshed.
        /// </summary>
        private void dgvProjectTable_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Run potential OK button click if there is enabled OK button
            if (e.Button == MouseButtons.Left && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                UpdateStatus();
                if (btnOK.Enabled)
                {
                    btnOK.PerformClick();
                }
            }
        }

        /// <summary>
        /// Delete goes through the Delete button's handler; Return confirms only when OK is
        /// enabled.
        /// </summary>
        private void dgvProjectTable_KeyDown(object sender, KeyEventArgs e)
        {
            UpdateStatus();
            // Run potential delete button click if there is enabled delete button
            if (e.KeyCode == Keys.Delete)
            {                
                btnDeleteProject.PerformClick();                
            }
            // Run potential OK button click if there is enabled OK button
            else if(e.KeyCode == Keys.Return)
            {
                if (btnOK.Enabled)
                {
                    btnOK.PerformClick();
                }
            }
        }

        /// <summary>
        /// On Enter, selects the row remembered in m_currentRowIndex again and makes its cell
        /// current, using column 0 when no column is remembered.
        /// </summary>
        private void dgvProjectTable_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (m_currentRowIndex != -1)
                {
                    dgvProjectTable.Rows[m_currentRowIndex].Selected = true;
                    if (m_currentColumnIndex == -1)
                    {
                        m_currentColumnIndex = 0;
                    }

                    dgvProjectTable.CurrentCell = dgvProjectTable.Rows[m_currentRowIndex].Cells[m_currentColumnIndex];
                }
            }
        }

        private void dgvProjectTable_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// Keeps m_appliedFilters in step with the combo: index 0, or no selection (-1), removes
        /// the filter, and any other index adds it and highlights the combo. Outside a bulk update,
        /// the filters are applied again only if the value differs from LastSelectedValue;
        /// otherwise only the status is refreshed.
        /// </summary>
        private void SelectedFilterChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                OpenFilter filter = combo.Tag as OpenFilter;
                if (filter != null)
                {
                    if (combo.SelectedIndex < 1 )
                    {
                        m_appliedFilters.Remove(filter.MetadataFieldName);
                    }
                    else
                    {
                        if (!m_appliedFilters.ContainsKey(filter.MetadataFieldName))
                        {
                            m_appliedFilters.Add(filter.MetadataFieldName, filter);
                        }
                        combo.ForeColor = Color.Red;
                        combo.BackColor = Color.LightGreen;
                        combo.Font = new Font(combo.Font, FontStyle.Bold);
                    }
                    if (!m_isBeingUpdated)
                    {
                        // Only apply filter if value has really changed
                        if (filter.LastSelectedValue != GetSelectedFilterComboboxValue(combo))
                        {
                            filter.LastSelectedValue = GetSelectedFilterComboboxValue(combo);
                            ApplyFilters(combo);
                        }
                        else
                        {
                            UpdateStatus();
                            dgvProjectTable.Select();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the list closes, the highlight comes back if the chosen value is not the filter's
        /// FirstValue, or, for a combo with no filter, if any entry past the first is chosen.
        /// </summary>
        private void FilterDropDownClosed(object sender, EventArgs e)
        {
            // formating goes here
            ComboBox combo = sender as ComboBox;
            Filter filter = combo.Tag as Filter;
            if ((filter == null && combo.SelectedIndex > 0) 
                || (filter != null && !Equals(GetSelectedFilterComboboxValue(combo), filter.FirstValue)))
            {
                combo.ForeColor = Color.Red;
                combo.BackColor = Color.LightGreen;
                combo.Font = new Font(combo.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Removes the highlight while the list is open, for combos that show an entry other than
        /// the first.
        /// </summary>
        private void FilterDropDown(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null && combo.SelectedIndex > 0)
            {
                combo.ForeColor = SystemColors.WindowText;
                combo.BackColor = SystemColors.Window;
                combo.Font = new Font(combo.Font, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Applies only in server mode, when the user closes with OK and a project is selected. A
        /// non-empty metadata version other than MASTER_TEXT (compared ignoring case) shows a
        /// message and cancels the close, leaving the dialog open with DialogResult None.
        /// </summary>
        private void OpenProjectDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(!m_serverMode) { return; }

            if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.OK && SelectedProject != null)
            {
                string selectedProjectMasterVersion = SelectedProject.Metadata.Version;
                if(!string.IsNullOrEmpty(selectedProjectMasterVersion) 
                    && !String.Equals(MASTER_TEXT, selectedProjectMasterVersion, StringComparison.CurrentCultureIgnoreCase))
                {
                    CommonUtils.ShowInfoMessage(this, Resources.ALLOWED_TO_DOWNLOAD_MASTER_ONLY);
                    DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Reset filters inside the dialog to the instance creation state. 
        /// </summary>
        private void btnResetFilters_Click(object sender, EventArgs e)
        {
            // m_isBeingUpdated is raised while the combos are reset, so SelectedFilterChanged does
            // not filter once for each combo; a single ApplyFilters runs afterwards.
            ReloadAllProjectsList();
            m_isBeingUpdated = true;
            foreach (var combobox in m_filterControls)
            {
                combobox.SelectedIndex = 0;
                combobox.ForeColor = SystemColors.WindowText;
                combobox.BackColor = SystemColors.Window;
                combobox.Font = new Font(combobox.Font, FontStyle.Regular);
                OpenFilter filter = combobox.Tag as OpenFilter;
                if (filter != null)
                {
                    // With the remembered value set to FirstValue, a later OnFilterReloaded picks
                    // the default entry again.
                    filter.LastSelectedValue = filter.FirstValue;
                }
            }
            m_isBeingUpdated = false;
            ApplyFilters(); 
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The project lists and filter controls are cleared only on the disposing path,
            // together with components.
            if (disposing && components != null)
            {
                if (m_filterControls != null) { m_filterControls.Clear(); }
                m_displayedProjects.Clear();
                m_allProjects.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvdaniaOpenProjectDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnResetFilters = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grbFilters = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbUserFilter = new System.Windows.Forms.ComboBox();
            this.lblUserFilter = new System.Windows.Forms.Label();
            this.lblProjectsTableCaption = new System.Windows.Forms.Label();
            this.btnOpenProject = new System.Windows.Forms.Button();
            this.dgvProjectTable = new System.Windows.Forms.DataGridView();
            this.btnDeleteProject = new System.Windows.Forms.Button();
            this.lblTotalProjects = new System.Windows.Forms.Label();
            this.lblProjectCount = new System.Windows.Forms.Label();
            this.grbFilters.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProjectTable)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnResetFilters
            // 
            resources.ApplyResources(this.btnResetFilters, "btnResetFilters");
            this.btnResetFilters.Name = "btnResetFilters";
            this.btnResetFilters.UseVisualStyleBackColor = true;
            this.btnResetFilters.Click += new System.EventHandler(this.btnResetFilters_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // grbFilters
            // 
            resources.ApplyResources(this.grbFilters, "grbFilters");
            this.grbFilters.Controls.Add(this.tableLayoutPanel1);
            this.grbFilters.Name = "grbFilters";
            this.grbFilters.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.cmbUserFilter, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblUserFilter, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // cmbUserFilter
            // 
            resources.ApplyResources(this.cmbUserFilter, "cmbUserFilter");
            this.cmbUserFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserFilter.FormattingEnabled = true;
            this.cmbUserFilter.Name = "cmbUserFilter";
            this.cmbUserFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            this.cmbUserFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbUserFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            // 
            // lblUserFilter
            // 
            resources.ApplyResources(this.lblUserFilter, "lblUserFilter");
            this.lblUserFilter.Name = "lblUserFilter";
            // 
            // lblProjectsTableCaption
            // 
            resources.ApplyResources(this.lblProjectsTableCaption, "lblProjectsTableCaption");
            this.lblProjectsTableCaption.Name = "lblProjectsTableCaption";
            // 
            // btnOpenProject
            // 
            resources.ApplyResources(this.btnOpenProject, "btnOpenProject");
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.UseCompatibleTextRendering = true;
            this.btnOpenProject.UseVisualStyleBackColor = true;
            this.btnOpenProject.Click += new System.EventHandler(this.btnOpenProject_Click);
            // 
            // dgvProjectTable
            // 
            this.dgvProjectTable.AllowUserToAddRows = false;
            this.dgvProjectTable.AllowUserToDeleteRows = false;
            this.dgvProjectTable.AllowUserToResizeColumns = false;
            this.dgvProjectTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.SeaShell;
            this.dgvProjectTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dgvProjectTable, "dgvProjectTable");
            this.dgvProjectTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProjectTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvProjectTable.MultiSelect = false;
            this.dgvProjectTable.Name = "dgvProjectTable";
            this.dgvProjectTable.ReadOnly = true;
            this.dgvProjectTable.RowHeadersVisible = false;
            this.dgvProjectTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProjectTable.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvProjectTable_CellMouseClick);
            this.dgvProjectTable.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvProjectTable_CellMouseDoubleClick);
            this.dgvProjectTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvProjectTable_KeyDown);
            this.dgvProjectTable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvProjectTable_KeyPress);
            this.dgvProjectTable.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvProjectTable_KeyUp);
            // 
            // btnDeleteProject
            // 
            resources.ApplyResources(this.btnDeleteProject, "btnDeleteProject");
            this.btnDeleteProject.Name = "btnDeleteProject";
            this.btnDeleteProject.UseVisualStyleBackColor = true;
            this.btnDeleteProject.Click += new System.EventHandler(this.btnDeleteProject_Click);
            // 
            // lblTotalProjects
            // 
            resources.ApplyResources(this.lblTotalProjects, "lblTotalProjects");
            this.lblTotalProjects.Name = "lblTotalProjects";
            // 
            // lblProjectCount
            // 
            resources.ApplyResources(this.lblProjectCount, "lblProjectCount");
            this.lblProjectCount.Name = "lblProjectCount";
            // 
            // EvdaniaOpenProjectDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnResetFilters);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbFilters);
            this.Controls.Add(this.lblProjectsTableCaption);
            this.Controls.Add(this.btnOpenProject);
            this.Controls.Add(this.dgvProjectTable);
            this.Controls.Add(this.btnDeleteProject);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTotalProjects);
            this.Controls.Add(this.lblProjectCount);
            this.Name = "EvdaniaOpenProjectDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OpenProjectDialog_FormClosing);
            this.grbFilters.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProjectTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private DataGridView dgvProjectTable;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox grbFilters;
        private Label lblProjectsTableCaption;
        private Button btnOpenProject;
        private ComboBox cmbUserFilter;
        private Button btnDeleteProject;
        private Label lblTotalProjects;
        private Label lblProjectCount;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnHelp;
        private Label lblUserFilter;
        private Button btnResetFilters;

        #endregion

        /// <summary>
        /// Filter that remembers the value last applied from its combo; it is used to restore the
        /// selection after a reload and to skip filtering again when the choice has not changed.
        /// </summary>
        private class OpenFilter : Filter
        {
            public object LastSelectedValue;
        }
    }
}
