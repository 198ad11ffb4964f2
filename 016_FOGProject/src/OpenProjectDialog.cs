/*
 * Lists the repository's projects in a read-only grid, narrows them with twelve filter combo
 * boxes, and hands the chosen project back through SelectedProject when OK closes the dialog. The
 * constructor fixes the order of work: filters are initialised, ReloadAllProjectsList fills
 * m_allProjects and m_displayedProjects and refills the combos, then ApplyFilters narrows the
 * displayed list, after which default sorting and UpdateStatus run. m_appliedFilters records which
 * combos currently hold a real choice, and GetCurrentProjects uses it to decide which list a
 * reloaded combo draws its values from. Mouse, key and filter handlers call UpdateStatus so the OK
 * and Delete buttons follow the current row. Server mode changes the task ID and help code, ties
 * the download-as-copy box to the project version, and refuses to close on OK for a project whose
 * version is not MASTER_TEXT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.ProjectManagement;
using FOG.Common.Properties;
using Fog.LegacySupport.Intefaces;

namespace FOG.Project
{
    /// <summary>
    /// The form for repository opening.
    /// </summary>
    internal partial class OpenProjectDialog : AbstractLoadProjectDialog
    {
		/// <summary>
		/// Values for m_taskID; the parameterless constructor sets the open ID, and the server-mode
		/// constructor replaces it with the download ID.
		/// </summary>
		private const string OPEN_TASK_ID = "Open project dialog";
		private const string DOWNLOAD_TASK_ID = "Download dialog";

        /// <summary>
        /// Set only by the three-argument constructor; UpdateStatus and
        /// OpenProjectDialog_FormClosing branch on it.
        /// </summary>
        private bool m_serverMode;
        /// <summary>
        /// Keyed by MetadataFieldName, holding filters whose combo is at index 1 or higher;
        /// SelectedFilterChanged adds and removes entries, and its ContainsKey check keeps each key
        /// to one entry.
        /// </summary>
        private Dictionary<string, Filter> m_appliedFilters;

        #region Column caption

		private static string PROJECT_TABLE_RECENT_PROJECTS_TEXT
		{
			get { return Resources.PROJECT_TABLE_RECENT_PROJECTS_TEXT; }
		}
        #endregion

        /// <summary>
        /// Grid index of the "Model Path" column, set by OnColumnAdded; while it stays -1,
        /// SelectProjectByMxdPath skips every row.
        /// </summary>
        private int m_mxdFilePathColumnIndex = -1;

        #region Constructors

        /// <summary>
        /// Constructs an instance of a OpenProjectForm.
        /// </summary>
        public OpenProjectDialog()
        {
            m_taskID = OPEN_TASK_ID;
            InitializeComponent();
            m_appliedFilters = new Dictionary<string, Filter>();

            // Gives the grid to the base class as ProjectGrid.
            ProjectGrid = dgvProjectTable;
            DialogHelpCode = FogHelpCodes.hcForm_OpenProject_i;
        }

        /// <summary>
        /// Constructs an instance of a OpenProjectForm.
        /// </summary>
        /// <param name="repository"> The repository instance.</param>
		/// <param name="caption"> The caption for the form.</param>
        public OpenProjectDialog(IFOGRepository repository, string caption, bool serverMode)
            : this()
        {
            // this() has already run, so the grid, controls and m_appliedFilters exist before the
            // repository is used.
            m_repository = repository;
            m_serverMode = serverMode;
			if(m_serverMode)
			{
				m_taskID = DOWNLOAD_TASK_ID;
				DialogHelpCode = FogHelpCodes.hcForm_DownloadProject_i;
			}
            Text = caption;
            chbUseWorkspace.Checked = m_repository.IsWorkspace;
            // Called directly because assigning Checked its existing value raises no
            // CheckedChanged, which would leave the caption and Open button out of step when
            // IsWorkspace is false.
            chbUseWorkspace_CheckedChanged(chbUseWorkspace, EventArgs.Empty);

            // add columns for fields defined in metadata after initialization
            PrepareColumnsForMetadataFields();
            
            // Combos are set up before ReloadAllProjectsList, whose ReloadFilters fills them;
            // ApplyFilters then narrows the rows before sorting and status.
            InitializeFilters();
            ReloadAllProjectsList();
			ApplyFilters();
			ApplyDefaultSorting();
			UpdateStatus();

            // If nothing chose a row yet, the first row becomes current; with an empty grid OK and
            // Delete are disabled so nothing can be returned or deleted.
            if (!m_selectionPerformed)
            {
                if (dgvProjectTable.Rows.Count > 0)
                {
                    dgvProjectTable.Rows[0].Selected = true;
                    dgvProjectTable.CurrentCell = dgvProjectTable[0, 0];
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
        /// Makes the base class build OpenFilter instances; OnFilterReloaded casts to OpenFilter
        /// directly, so another type would throw there.
        /// </summary>
        protected override Filter CreateSpecificFilter()
        {
            return new OpenFilter();
        }

        /// <summary>
        /// Selects the first row whose Model Path cell text exactly equals mxdPath; a row with a
        /// null cell throws inside the inner try and is skipped, and a null or empty path selects
        /// nothing.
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
                                continue;
                            if (row.Cells[m_mxdFilePathColumnIndex].Value.ToString() == mxdPath)
                            {
                                SelectedProjectIndex = row.Index;
                                UpdateStatus();
                                break;
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Pairs each combo with the metadata field name it filters on.
        /// </summary>
        private void InitializeFilters()
        {
            InitializeFilterCombobox( cmbCityCatalogueFilter, "City Catalogue" );
            InitializeFilterCombobox( cmbModelCatalogueFilter, "Model Catalogue" );
            InitializeFilterCombobox( cmbBaseGroupFilter, "Base Group" );
            InitializeFilterCombobox( cmbScenarioGroupFilter, "Scenario Group" );
            InitializeFilterCombobox( cmbCategoryFilter, "Category" );
            InitializeFilterCombobox( cmbModelTypeFilter, "Model Type" );
            InitializeFilterCombobox( cmbSkeletonFilter, "Skeleton" );
            InitializeFilterCombobox( cmbVersionFilter, "Version" );
            InitializeFilterCombobox( cmbEngineFilter, "Engine" );
            InitializeFilterCombobox( cmbUserFilter, "Last User" );
            InitializeFilterCombobox( cmbSitePathFilter, "Site Path" );
            InitializeFilterCombobox( cmbComputationPathFilter, "Computation Path" );
            
        }

        /// <summary>
        /// Chooses the projects a reloaded combo takes its values from: when Category is the only
        /// applied filter, the Category combo lists values from all projects so the user can switch
        /// category; with Category and Engine applied it lists only values found in the displayed
        /// projects.
        /// </summary>
        protected override IEnumerable<ICalveNia> GetCurrentProjects(Filter filter)
        {
            //If we have only one filter (the one being reloaded), no filtering applied so we need to all all available projects to the list item. If more than 1 filter, there are already some filters applied. 
            if ((m_appliedFilters.Count == 1) && (m_appliedFilters.ContainsKey(filter.MetadataFieldName)))
            { // Filter applied is the one being reloaded. So if other filters change, this item won't change.
                return m_allProjects;
            }
            else
            {
                return m_displayedProjects;
            } 
        }

        /// <summary>
        /// Restores the combo's choice in priority order: the remembered LastSelectedValue if still
        /// offered, else the filter's FirstValue, else index 0; the last two paths record the
        /// result as LastSelectedValue.
        /// </summary>
        protected override void OnFilterReloaded(Filter filter, ComboBox combo)
        {
            OpenFilter openFilter = (OpenFilter) filter;
            if (openFilter.LastSelectedValue != null && HasFilterValue(combo, openFilter.LastSelectedValue))
            {
                SetSelectedFilterComboboxValue(combo, openFilter.LastSelectedValue);
                return;
            }
            if (HasFilterValue(combo, filter.FirstValue))
            {
                SetSelectedFilterComboboxValue(combo, filter.FirstValue);
            }
            else
            {
                combo.SelectedIndex = 0;
            }
            openFilter.LastSelectedValue = GetSelectedFilterComboboxValue(combo);
        }

        private void ReloadFilters()
        {
            ReloadFilters(null);
            
        }

        /// <summary>
        /// Rebuilds both lists from the repository in index order, so they start identical; filter
        /// selections are not applied here, which is why callers follow with ApplyFilters.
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
            // Reload filters.
            ReloadFilters();
        }

        private void ApplyFilters()
        {
            // Null means no combo triggered the filtering.
            ApplyFilters(null as ComboBox);
        }

        private void ApplyFilters(ComboBox activeComboBox)
        {
            // Passes the reset button along with the combo that changed.
            ApplyFilters(activeComboBox, btnResetFilters);
        }

        /// <summary>
        /// Updates the form status.
        /// </summary>
        protected override void UpdateStatus()
        {
            try
            {
                // Project count label is refreshed even when no row is selected.
                UpdateGridStatus(lblProjectCount);
                ICalveNia selectedProject = GetSelectedProject();
                if (selectedProject != null)
                {
                    if (!m_serverMode)
                    {
                        // Outside server mode, OK and Delete are enabled when the displayed list
                        // is non-empty, when no project is current, or when the selected project's
                        // MXD path differs from the current one.
                        btnOK.Enabled = btnDeleteProject.Enabled = (m_displayedProjects.Count > 0 ||
                                    this.m_repository.CurrentProject == null
                                        || this.m_repository.CurrentProject.MxdFilePath != selectedProject.MxdFilePath);
                    }
                    else
                    {
                        btnOK.Enabled = btnDeleteProject.Enabled = (m_displayedProjects.Count > 0);
                        // Download-as-copy is enabled only for a version equal to MASTER_TEXT;
                        // then it is unchecked, and for any other version it is disabled and
                        // checked.
                        chbDownloadAsCopy.Checked = !(chbDownloadAsCopy.Enabled = (selectedProject.Metadata.Version == MASTER_TEXT));
                    }
                }
                else
                    btnOK.Enabled = btnDeleteProject.Enabled = false;
            }
            catch (Exception)
            {
                // Any failure while reading the selection leaves OK and Delete disabled and forces
                // download-as-copy on.
                btnOK.Enabled = false;
                btnDeleteProject.Enabled = false;
				chbDownloadAsCopy.Enabled = false;
                chbDownloadAsCopy.Checked = true;
            }
        }

        protected override void OnColumnAdded(int index)
        {
            // Matches the column by its name, "Model Path".
            if(dgvProjectTable.Columns[index].Name == "Model Path")
            {
                m_mxdFilePathColumnIndex = index;
            }
        }

        /// <summary>
        /// Selections are reset under m_isBeingUpdated so SelectedFilterChanged only drops each
        /// filter from m_appliedFilters instead of re-filtering per combo; one ApplyFilters runs at
        /// the end over the freshly reloaded lists.
        /// </summary>
        private void btnResetFilters_Click(object sender, EventArgs e)
        {
            ReloadAllProjectsList();
            m_isBeingUpdated = true;
            foreach (ComboBox control in m_filterControls)
            {
                control.SelectedIndex = 0;
                control.ForeColor = SystemColors.WindowText;
                control.BackColor = SystemColors.Window;
                control.Font = new Font(control.Font, FontStyle.Regular);
                OpenFilter filter = control.Tag as OpenFilter;
                if (filter != null)
                {
                    // Makes the next SelectedFilterChanged compare against the default value, so
                    // reselecting it is not treated as a change.
                    filter.LastSelectedValue = filter.FirstValue;
                }
            }
            m_isBeingUpdated = false;
            ApplyFilters();
        }

		private void chbDownloadAsCopy_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnDeleteProject_Click(object sender, EventArgs e)
        {
            try
            {
                // Re-evaluates button state first, since the handler can also be reached from the
                // Delete key.
                UpdateStatus();
                if (!btnDeleteProject.Enabled)
                    return;
                ICalveNia selectedProject = GetSelectedProject();
                // Index is captured before removal so the same grid position can be reselected
                // afterwards.
                int selectedIndex = SelectedProjectIndex;
                // The repository's current project is matched by MXD path and cannot be deleted
                // here; the user gets a warning instead.
                if (IsCurrentProjectToBeRemoved(selectedProject))
                {
                    CommonUtils.ShowWarningMessage(this, Resources.YOU_CANT_DELETE_PROJECT_TRY_REOPEN);
                    return;
                }

                if (CommonUtils.ShowMessage(this, Resources.REPOSITORY_DELETE_PROJECT_QUESTION + Environment.NewLine + Environment.NewLine + selectedProject.ProjectPath, Resources.QUESTION_CAPTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    return;
				
                try
                {
                    this.Cursor = Cursors.WaitCursor;
					// Removed from the repository first; if that throws, the lists and grid stay
					// unchanged and the catch below reports the error.
					m_repository.DeleteProject(selectedProject);
                    m_allProjects.Remove(selectedProject);
                    m_displayedProjects.Remove(selectedProject);
                    dgvProjectTable.Rows.RemoveAt(selectedIndex);

                    // After RemoveAt the following row has moved into this index, so selection
                    // stays at the same position.
                    SelectedProjectIndex = selectedIndex;
					UpdateStatus();
					dgvProjectTable.Select();
					dgvProjectTable.Focus();
					
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
			catch (CalveNiaManagementWarningException ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

		/// <summary>
		/// True when the project's MXD path equals that of the repository's current project; false
		/// when there is no current project.
		/// </summary>
		private bool IsCurrentProjectToBeRemoved(ICalveNia project)
        {
            return m_repository.CurrentProject != null && m_repository.CurrentProject.MxdFilePath == project.MxdFilePath;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // SelectedProject is set before Close so OpenProjectDialog_FormClosing can check its
            // version in server mode.
            SelectedProject = GetSelectedProject();
            
            SaveFilters();
			
			Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Lets the user add an MXD from disk; the dialog starts in the last project's folder, and
        /// a file already in the repository is rejected with a warning.
        /// </summary>
        private void btnOpenProject_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.AddExtension = false;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.DefaultExt = "*.mxd";
                dialog.DereferenceLinks = true;
                dialog.Multiselect = false;
                dialog.Title = Resources.OPEN_PROJECT;
                if (m_repository.ProjectsCount != 0)
                    dialog.InitialDirectory = m_repository.GetProject(m_repository.ProjectsCount - 1).ProjectPath;
                dialog.Filter = Resources.MAP_DOCUMENT_FILTER;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (m_repository.Contains(dialog.FileName))
                {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_OPEN_PROJECT_EXISTS);
                    return;
                }
                try
                {
                    // A load failure is reported but the list is still reloaded, so the grid
                    // reflects whatever the repository now holds.
                    m_repository.LoadProject(dialog.FileName);
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                }
                ReloadAllProjectsList();
                ApplyFilters();
                // Selects the newly loaded project by its path after filters are reapplied; if the
                // filters hide it, nothing is selected.
                SelectProjectByMxdPath(dialog.FileName);
            }
        }

        private void chbUseWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            // Adding files from disk is offered only when the workspace is not used; the caption
            // switches between the repository and recent-projects texts.
            btnOpenProject.Visible = !chbUseWorkspace.Checked;
            lblProjectsTableCaption.Text = chbUseWorkspace.Checked ? PROJECT_TABLE_REPOSITORY_TEXT : PROJECT_TABLE_RECENT_PROJECTS_TEXT;
            dgvProjectTable.Select();
            dgvProjectTable.Focus();
        }

        private void dgvProjectTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UpdateStatus();
        }

        private void dgvProjectTable_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report -1 indices, so only a left double-click on a data cell opens,
            // and only when OK is enabled.
            if (e.Button == MouseButtons.Left && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                UpdateStatus();
                if(btnOK.Enabled)
                    btnOK.PerformClick();
            }
        }

        private void dgvProjectTable_KeyDown(object sender, KeyEventArgs e)
        {
            UpdateStatus();
            if (e.KeyCode == Keys.Delete)
            {
                // Delete key goes through the button, so its Enabled check and confirmation prompt
                // still apply.
                btnDeleteProject.PerformClick();
            }
            else if (e.KeyCode == Keys.Return)
            {
                if(btnOK.Enabled)
                    btnOK.PerformClick();
            }
        }

        private void dgvProjectTable_KeyPress(object sender, KeyPressEventArgs e)
        {
            // On Enter, reselects the row stored in m_currentRowIndex, using column 0 when no
            // column is stored.
            if (e.KeyChar == '\r' && m_currentRowIndex != -1)
            {
                dgvProjectTable.Rows[m_currentRowIndex].Selected = true;
                if (m_currentColumnIndex == -1)
                    m_currentColumnIndex = 0;
                dgvProjectTable.CurrentCell = dgvProjectTable.Rows[m_currentRowIndex].Cells[m_currentColumnIndex];
            }
        }

        private void dgvProjectTable_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateStatus();
        }

        private void SelectedFilterChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                OpenFilter filter = comboBox.Tag as OpenFilter;
                if (filter != null)
                {
                    // Index 0 is the unfiltered entry, so only indexes of 1 and higher count as an
                    // applied filter and get highlighted.
                    if (comboBox.SelectedIndex < 1)
                        m_appliedFilters.Remove(filter.MetadataFieldName);
                    else
                    {
                        if (!m_appliedFilters.ContainsKey(filter.MetadataFieldName))
                            m_appliedFilters.Add( filter.MetadataFieldName, filter );
                        comboBox.ForeColor = Color.Red;
                        comboBox.BackColor = Color.LightGreen;
                        comboBox.Font = new Font(comboBox.Font, FontStyle.Bold);
                    }

                    // During a reset only the bookkeeping above runs; otherwise filtering is
                    // redone only when the value differs from LastSelectedValue, and an unchanged
                    // pick just refreshes status.
                    if (!m_isBeingUpdated)
                    {
                        if( filter.LastSelectedValue != GetSelectedFilterComboboxValue(comboBox) )
                        {
                            filter.LastSelectedValue = GetSelectedFilterComboboxValue(comboBox);
                            ApplyFilters(comboBox);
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

        private void FilterDropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            var filter = comboBox.Tag as Filter;
            // Restores the highlight after the list closes: with no filter in the Tag any index
            // above 0 counts, otherwise any value different from the filter's FirstValue.
            if (((filter == null) && (comboBox.SelectedIndex > 0)) || ((filter != null) && (!Equals(GetSelectedFilterComboboxValue(comboBox), filter.FirstValue))))
            {
                comboBox.ForeColor = Color.Red;
                comboBox.BackColor = Color.LightGreen;
                comboBox.Font = new Font(comboBox.Font, FontStyle.Bold);
            }
        }

        private void FilterDropDown(object sender, EventArgs e)
        {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    // While the list is open a filtered combo is shown in plain style;
                    // FilterDropDownClosed puts the highlight back.
                    if (comboBox.SelectedIndex < 1)
                        return;
                comboBox.ForeColor = SystemColors.WindowText;
                comboBox.BackColor = SystemColors.Window;
                comboBox.Font = new Font(comboBox.Font, FontStyle.Regular);
            }
        }
		
        private void OpenProjectDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only server mode restricts closing; on an OK close by the user, a non-empty version
            // that is not MASTER_TEXT (ignoring case) cancels the close and resets DialogResult to
            // None.
            if (!m_serverMode)
                return;
            if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.OK && SelectedProject != null)
            {
                string version = SelectedProject.Metadata.Version;
                if (!string.IsNullOrEmpty(version) && !string.Equals(MASTER_TEXT, version, StringComparison.CurrentCultureIgnoreCase))
                {
                    CommonUtils.ShowInfoMessage(this, Resources.ALLOWED_TO_DOWNLOAD_MASTER_ONLY);
                    DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Disposes the form.
        /// </summary>
        /// <param name="disposing"> If true, dispose managed resources too.</param>
        protected override void Dispose(bool disposing)
        {
            // Project lists and filter controls are cleared only on a managed dispose with
            // designer components present.
            if (disposing && (components != null))
            {
                if (m_filterControls != null)
                {
                    m_filterControls.Clear();
                }
                m_displayedProjects.Clear();
                m_allProjects.Clear();
                components.Dispose();                
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A filter that remembers its last selected value.
        /// </summary>
        private class OpenFilter : Filter
        {
            /// <summary>
            /// Null until OnFilterReloaded records a value or SelectedFilterChanged sees a new
            /// choice; reset sets it to FirstValue.
            /// </summary>
            public object LastSelectedValue;

            public OpenFilter()
            {
            }
        }
    }
}
