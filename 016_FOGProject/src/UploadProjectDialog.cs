/*
 * Shows a dialog that lists the repository projects whose metadata version equals MASTER_TEXT,
 * lets the user narrow the list with twelve filter combo boxes, and hands back the chosen project
 * through SelectedProject when OK is pressed. The repository constructor runs a fixed sequence: it
 * builds the grid columns, fills m_allProjects and m_displayedProjects, sets up and reloads the
 * filters, applies them, sorts, updates status, and finally selects the first row. A combo change
 * reaches SelectedFilterChanged. It compares the new index with the LastIndex stored in the
 * UploadFilter held in the combo's Tag, and reapplies the filters only when the two differ.
 * UpdateStatus is the single place that decides whether OK is enabled, and every grid and button
 * handler calls it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project
{
	/// <summary>
	/// Dialog for browsing of FOG repository for uploading of selected project. 
	/// </summary>
	internal class UploadProjectDialog : AbstractLoadProjectDialog
	{
        #region Attributes

        /// <summary>
        /// Identifier of the task.
        /// </summary>
        private const string TASK_ID = "Upload project dialog";

        /// <summary>
        /// Container for controls forming Upload project dialog.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Control for graphical representation of databsase metadata table of FOG databases.
        /// </summary>
        private DataGridView dgvProjectTable;

        /// <summary>
        /// OK button of the dialog.
        /// </summary>
        private Button btnOK;

        /// <summary>
        /// Cancel button of the dialog.
        /// </summary>
        private Button btnCancel;

		/// <summary>
		/// Holds the reset button and both filter layout panels.
		/// </summary>
		private GroupBox grbFilters;

		/// <summary>
		/// Its checked state is copied from the repository's IsWorkspace in the constructor, and no
		/// handler is attached to it.
		/// </summary>
		private CheckBox chbUseWorkspace;
        private Label lblProjectsTableCaption;

		private ComboBox cmbCityCatalogueFilter;

		private ComboBox cmbGroupCatalogueFilter;

		private Label lblGroupCatalogueFilter;

		private Label lblCityCatalogueFilter;

		private Label lblEngineFilter;

		private ComboBox cmbEngineFilter;

		private Label lblSkeletonFilter;

		private Label lblVersionFilter;

		/// <summary>
		/// The only filter combo that the reset button leaves untouched.
		/// </summary>
		private ComboBox cmbVersionFilter;

		private ComboBox cmbSkeletonFilter;

		private Label lblCategoryFilter;

		private Label lblModelTypeFilter;

		private ComboBox cmbModelTypeFilter;

		private ComboBox cmbCategoryFilter;

		private Label lblBaseGroupFilter;

		private ComboBox cmbBaseGroupFilter;

		private Label lblScenarioGroup;

		private ComboBox cmbScenarioGroupFilter;

		private Label lblUserFilter;

		private ComboBox cmbUserFilter;

		private Label lblSitePath;

		private ComboBox cmbSitePathFilter;

		private Label lblComputationPath;

		private ComboBox cmbComputationPathFilter;

		private Label lblTotal;

		/// <summary>
		/// Passed to UpdateGridStatus on every status refresh.
		/// </summary>
		private Label lblProjectCount;

		/// <summary>
		/// Passed to ApplyFilters along with the null filter argument.
		/// </summary>
		private Button btnResetFilters;

		/// <summary>
		/// Five columns by four rows, with labels on rows 0 and 2 and their combos directly below
		/// on rows 1 and 3.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Holds the two path filters side by side.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel2;
		private Button btnHelp;
	    #endregion

        #region Constructors

        /// <overloads>Creates new instance of Upload project dialog.</overloads>
        /// <summary>
        /// Creates new instance of Upload project dialog.
        /// </summary>
        /// <remarks>Creates empty non working form. Visual studio may use this constructor.</remarks>
        public UploadProjectDialog()
        {
            m_taskID = TASK_ID;

            // Must precede the assignments below, because dgvProjectTable and the combos are null
            // until the designer code creates them.
            InitializeComponent();

            // Exposes this grid to the shared filtering and sorting logic through the ProjectGrid
            // property.
            ProjectGrid = dgvProjectTable;

            DialogHelpCode = FogHelpCodes.PROJECT_UPLOAD;
        }
        
        /// <summary>
        /// Creates new instance of Upload project dialog.
        /// </summary>
        /// <param name="repository">Data structures of repository.</param>
        public UploadProjectDialog(IFOGRepository repository)
            : this()
        {
            m_repository = repository;

            // Copies the repository's workspace flag into the checkbox.
            chbUseWorkspace.Checked = m_repository.IsWorkspace;

            lblProjectsTableCaption.Text = PROJECT_TABLE_REPOSITORY_TEXT;

            //prepare columns for metadata fields
            PrepareColumnsForMetadataFields();

            //get and load data from database into the control & update status
            ReloadAllProjectsList();
            // Filters are set up only after the project lists are loaded. They are reloaded before
            // ApplyFilters so that each combo has a selection, and status is computed last, once
            // the grid reflects the filtered list.
            InitializeFilters();
            ReloadFilters();
            ApplyFilters();
            ApplyDefaultSorting();
            UpdateStatus();

            //select the first row
            if (!this.m_selectionPerformed)
            {
                if (dgvProjectTable.Rows.Count > 0)
                {
                    // Setting CurrentCell as well as Selected puts keyboard focus on the same row,
                    // and UpdateStatus is then run again so that OK reflects this row.
                    dgvProjectTable.Rows[0].Selected = true;
                    dgvProjectTable.CurrentCell = dgvProjectTable.Rows[0].Cells[0];
                    UpdateStatus();
                }
                else
                {
                    // With an empty grid there is nothing to upload, so OK stays disabled.
                    btnOK.Enabled = false;
                }
            }
        }
        #endregion

		/// <summary>
		/// Each filter combo gets an UploadFilter, which adds memory of the last selected index to
		/// the plain Filter.
		/// </summary>
		protected override Filter CreateSpecificFilter()
		{
			return new UploadFilter();
		}

		private class UploadFilter : Filter
		{
			#region attributes

			/// <summary>
			/// Stays false until the first OnFilterReloaded call, which applies the initial value;
			/// later reloads only restore LastIndex.
			/// </summary>
			public bool Initialized = false;
			/// <summary>
			/// Starts at -1, so the first real index SelectedFilterChanged sees always counts as a
			/// change.
			/// </summary>
			public int LastIndex = -1;

			#endregion
		}

		private void InitializeFilters()
		{
			InitializeFilterCombobox(cmbCityCatalogueFilter, "City Catalogue");
			InitializeFilterCombobox(cmbGroupCatalogueFilter, "Model Catalogue");
			InitializeFilterCombobox(cmbBaseGroupFilter, "Base Group");
			InitializeFilterCombobox(cmbScenarioGroupFilter, "Scenario Group");
			InitializeFilterCombobox(cmbCategoryFilter, "Category");
			InitializeFilterCombobox(cmbModelTypeFilter, "Model Type");
			InitializeFilterCombobox(cmbSkeletonFilter, "Skeleton");
			InitializeFilterCombobox(cmbVersionFilter, "Version");
			InitializeFilterCombobox(cmbEngineFilter, "Engine");
		    InitializeFilterCombobox(cmbUserFilter, "Last User");
		    InitializeFilterCombobox(cmbSitePathFilter, "Site Path");
			InitializeFilterCombobox(cmbComputationPathFilter, "Computation Path");
		}

		/// <summary>
		/// Ignores the filter argument and lazily yields every project in repository order, without
		/// the MASTER_TEXT version check that ReloadAllProjectsList applies.
		/// </summary>
		protected override IEnumerable<ICalveNia> GetCurrentProjects(Filter filter)
		{
			for (int i = 0; i < m_repository.ProjectsCount; i++)
			{
				yield return m_repository.GetProject(i);
			}
		}

		/// <summary>
		/// On the first reload, it selects filter.FirstValue if the combo lists it, otherwise index
		/// 0, and records the result. Later reloads restore LastIndex but fall back to 0 when the
		/// list has shrunk; for example, LastIndex 5 with 3 items selects index 0.
		/// </summary>
		protected override void OnFilterReloaded(Filter filter, ComboBox combo)
		{
			UploadFilter uploadFilter = (UploadFilter)filter;

            if (uploadFilter.Initialized)
            {
                combo.SelectedIndex = uploadFilter.LastIndex < combo.Items.Count
                    ? uploadFilter.LastIndex
                    : 0;
            }
            else
            {
                uploadFilter.Initialized = true;

                if (HasFilterValue(combo, filter.FirstValue))
                {
                    combo.Text = filter.FirstValue;
                }
                else
                {
                    combo.SelectedIndex = 0;
                }

                uploadFilter.LastIndex = combo.SelectedIndex;
            }
		}

        /// <summary>
        /// Calls refresh of filter lists
        /// </summary>
        private void ReloadFilters()
        {
            ReloadFilters(null);
        }

        /// <summary>
        /// Loads all items for the grid.
        /// </summary>
        private void ReloadAllProjectsList()
        {
            // Both lists are cleared first so that repeated calls don't add projects twice.
            m_allProjects.Clear();

            m_displayedProjects.Clear();

            for (int i = 0; i < m_repository.ProjectsCount; i++)
            {
                ICalveNia project = m_repository.GetProject(i);

                string projectVersion = project.Metadata.Version;

                // Select project name.
                if (MASTER_TEXT.Equals(projectVersion))
                {                    
                    m_displayedProjects.Add(project);
                    m_allProjects.Add(project);
                }			
            }
        }

        /// <summary>
        /// Calls filter to apply on all projects
        /// </summary>
        private void ApplyFilters()
        {
            // Passing null applies every filter, and the reset button is handed over alongside it.
            ApplyFilters(null, btnResetFilters);
        }
        #region Private methods

        /// <summary>
        /// Update status after some change in dialog.
        /// </summary>
        protected override void UpdateStatus()
        {
            // Any exception while reading the grid or the selection leaves OK disabled rather than
            // propagating.
            try
            {
                UpdateGridStatus(lblProjectCount);

                // Get current selected project.
                var selectedProject = this.GetSelectedProject();

                // OK is enabled when nothing is currently loaded or the selected project's
                // MxdFilePath differs from the current project's, so the project already open
                // can't be chosen again.
                if (selectedProject != null && m_displayedProjects.Count > 0)
                {
                    // Enable OK button if it is different from current project, else disable it.
                    btnOK.Enabled = m_repository.CurrentProject == null
                        || m_repository.CurrentProject.MxdFilePath != selectedProject.MxdFilePath;
                }
                else
                {
                    btnOK.Enabled = false;
                }
            }
            catch (Exception)
            {
                btnOK.Enabled = false;
            }
        }
        
        #endregion
        
        /// <summary>
        /// Perform action when cell is mouse double clicked and OK button is enabled (something is selected) .
        /// </summary>
        /// <param name="sender">Object which sends event.</param>
        /// <param name="e">Data for event.</param>
        private void dataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report index -1, so only left double-clicks on data cells act.
            if (e.Button == MouseButtons.Left &&
                e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                // Status is recomputed first so that btnOK.Enabled matches the row just
                // double-clicked.
                UpdateStatus();

                if (btnOK.Enabled)
                {                
                    btnOK.PerformClick();
                }
            }
        }
        
        /// <summary>
        /// Perform update status after cell in table grid is clicked.
        /// </summary>
        /// <param name="sender">Object which sends event.</param>
        /// <param name="e">Data for event.</param>
        private void dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UpdateStatus();
        }
        
        /// <summary>
        /// Clear all filter comboBoxess and reload filters.
        /// </summary>
        /// <param name="sender">Object which sends event.</param>
        /// <param name="e">Data for event.</param>
        private void btnResetFilters_Click(object sender, EventArgs e)
        {
            UpdateStatus();

            // Setting index 0 raises SelectedFilterChanged for each combo whose index changes,
            // which reapplies the filters; the version filter keeps both its selection and its
            // highlight.
            foreach (ComboBox cmbxFilter in m_filterControls)
            {
				if (cmbxFilter != cmbVersionFilter)
				{
					cmbxFilter.SelectedIndex = 0;
					cmbxFilter.ForeColor = SystemColors.WindowText;
					cmbxFilter.BackColor = SystemColors.Window;
					cmbxFilter.Font = new Font(cmbxFilter.Font, FontStyle.Regular);
				}
            }

            UpdateStatus();
        }

        /// <summary>
        /// Perform action after OK button is pressed.
        /// </summary>
        /// <param name="sender">Object which sends event.</param>
        /// <param name="e">Data for event.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {            
            // The button's own DialogResult is also OK, so the form closes after this handler has
            // stored the selection and called SaveFilters.
            this.DialogResult = DialogResult.OK;

            SelectedProject = GetSelectedProject();

            // Save filters to be saved when task is completed in ProjectManager
            this.SaveFilters();
        }

        /// <summary>
        /// Perform action after Cancel button is pressed.
        /// </summary>
        /// <param name="sender">Object which sends event.</param>
        /// <param name="e">Data for event.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Close is called explicitly even though the button's DialogResult would already end a
            // modal dialog.
            this.Close();
        }
		
        /// <summary>
        /// Open help page for the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Update status and performs action after press Enter key in dgvProjectTable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvProjectTable_KeyDown(object sender, KeyEventArgs e)
        {
            UpdateStatus();

            // Enter acts like OK only while OK is enabled, reusing the same click path as the
            // button.
            if (e.KeyCode == Keys.Return && btnOK.Enabled)
            {                
                btnOK.PerformClick();
            }
        }

        /// <summary>
        /// Opening a combo that holds a real value (index 1 or more) temporarily drops the
        /// red-on-green bold highlight so the list reads normally; index 0 or -1 returns at once.
        /// </summary>
        private void FilterDropDown(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (combo.SelectedIndex < 1) return;

                combo.ForeColor = SystemColors.WindowText;
                combo.BackColor = SystemColors.Window;
                combo.Font = new Font(combo.Font, FontStyle.Regular);
            }
        }

		private void SelectedFilterChanged(object sender, EventArgs e)
		{
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                UploadFilter filter = combo.Tag as UploadFilter;

                if (filter != null)
                {      
                    // While m_isBeingUpdated is set, filters are not reapplied, but the highlight
                    // below is still updated.
                    if (!m_isBeingUpdated)
                    {
                        // A changed index is stored before reapplying, so re-selecting the same
                        // entry only refreshes status and returns focus to the grid.
                        if (filter.LastIndex != combo.SelectedIndex)
                        {
                            filter.LastIndex = combo.SelectedIndex;
                            this.ApplyFilters();
                        }    
                        else
                        {
                            UpdateStatus();
                            this.dgvProjectTable.Select();
                        }    
                    }

                    // Index 0 or -1 means no value is chosen, so no highlight is added; the
                    // highlight set earlier is cleared by the reset button or by opening the
                    // dropdown.
                    if (combo.SelectedIndex < 1) return;

                    combo.ForeColor = Color.Red;
				    combo.BackColor = Color.LightGreen;
				    combo.Font = new Font(combo.Font, FontStyle.Bold);
                }
			}
		}

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The shared lists and filter controls are released only when disposing explicitly and
            // components is non-null.
            if (disposing && components != null)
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
        /// Create and inilialize Upload project dialog.
        /// </summary>
        private void InitializeComponent()
        {
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UploadProjectDialog));
			this.dgvProjectTable = new DataGridView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.grbFilters = new GroupBox();
			this.btnResetFilters = new Button();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblCityCatalogueFilter = new Label();
			this.cmbCityCatalogueFilter = new ComboBox();
			this.lblBaseGroupFilter = new Label();
			this.cmbBaseGroupFilter = new ComboBox();
			this.lblCategoryFilter = new Label();
			this.cmbCategoryFilter = new ComboBox();
			this.lblSkeletonFilter = new Label();
			this.cmbSkeletonFilter = new ComboBox();
			this.lblUserFilter = new Label();
			this.cmbUserFilter = new ComboBox();
			this.lblGroupCatalogueFilter = new Label();
			this.cmbGroupCatalogueFilter = new ComboBox();
			this.lblScenarioGroup = new Label();
			this.cmbScenarioGroupFilter = new ComboBox();
			this.lblModelTypeFilter = new Label();
			this.cmbModelTypeFilter = new ComboBox();
			this.lblVersionFilter = new Label();
			this.cmbVersionFilter = new ComboBox();
			this.lblEngineFilter = new Label();
			this.cmbEngineFilter = new ComboBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.lblSitePath = new Label();
			this.cmbSitePathFilter = new ComboBox();
			this.lblComputationPath = new Label();
			this.cmbComputationPathFilter = new ComboBox();
			this.chbUseWorkspace = new CheckBox();
			this.lblProjectsTableCaption = new Label();
			this.lblTotal = new Label();
			this.lblProjectCount = new Label();
			this.btnHelp = new Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvProjectTable)).BeginInit();
			this.grbFilters.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgvProjectTable
			// 
			this.dgvProjectTable.AllowUserToAddRows = false;
			this.dgvProjectTable.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = Color.SeaShell;
			this.dgvProjectTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dgvProjectTable, "dgvProjectTable");
			this.dgvProjectTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgvProjectTable.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dgvProjectTable.MultiSelect = false;
			this.dgvProjectTable.Name = "dgvProjectTable";
			this.dgvProjectTable.ReadOnly = true;
			this.dgvProjectTable.RowHeadersVisible = false;
			this.dgvProjectTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvProjectTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvProjectTable.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseClick);
			this.dgvProjectTable.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDoubleClick);
			this.dgvProjectTable.KeyDown += new KeyEventHandler(this.dgvProjectTable_KeyDown);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// grbFilters
			// 
			resources.ApplyResources(this.grbFilters, "grbFilters");
			this.grbFilters.Controls.Add(this.btnResetFilters);
			this.grbFilters.Controls.Add(this.tableLayoutPanel1);
			this.grbFilters.Controls.Add(this.tableLayoutPanel2);
			this.grbFilters.Name = "grbFilters";
			this.grbFilters.TabStop = false;
			// 
			// btnResetFilters
			// 
			resources.ApplyResources(this.btnResetFilters, "btnResetFilters");
			this.btnResetFilters.Name = "btnResetFilters";
			this.btnResetFilters.UseVisualStyleBackColor = true;
			this.btnResetFilters.Click += new EventHandler(this.btnResetFilters_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.lblCityCatalogueFilter, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbCityCatalogueFilter, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblBaseGroupFilter, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbBaseGroupFilter, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblCategoryFilter, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbCategoryFilter, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblSkeletonFilter, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbSkeletonFilter, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblUserFilter, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmbUserFilter, 4, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblGroupCatalogueFilter, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.cmbGroupCatalogueFilter, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblScenarioGroup, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.cmbScenarioGroupFilter, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblModelTypeFilter, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.cmbModelTypeFilter, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblVersionFilter, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.cmbVersionFilter, 3, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblEngineFilter, 4, 2);
			this.tableLayoutPanel1.Controls.Add(this.cmbEngineFilter, 4, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// lblCityCatalogueFilter
			// 
			resources.ApplyResources(this.lblCityCatalogueFilter, "lblCityCatalogueFilter");
			this.lblCityCatalogueFilter.Name = "lblCityCatalogueFilter";
			// 
			// cmbCityCatalogueFilter
			// 
			resources.ApplyResources(this.cmbCityCatalogueFilter, "cmbCityCatalogueFilter");
			this.cmbCityCatalogueFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbCityCatalogueFilter.FormattingEnabled = true;
			this.cmbCityCatalogueFilter.Name = "cmbCityCatalogueFilter";
			this.cmbCityCatalogueFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbCityCatalogueFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblBaseGroupFilter
			// 
			resources.ApplyResources(this.lblBaseGroupFilter, "lblBaseGroupFilter");
			this.lblBaseGroupFilter.Name = "lblBaseGroupFilter";
			// 
			// cmbBaseGroupFilter
			// 
			resources.ApplyResources(this.cmbBaseGroupFilter, "cmbBaseGroupFilter");
			this.cmbBaseGroupFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbBaseGroupFilter.FormattingEnabled = true;
			this.cmbBaseGroupFilter.Name = "cmbBaseGroupFilter";
			this.cmbBaseGroupFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbBaseGroupFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblCategoryFilter
			// 
			resources.ApplyResources(this.lblCategoryFilter, "lblCategoryFilter");
			this.lblCategoryFilter.Name = "lblCategoryFilter";
			// 
			// cmbCategoryFilter
			// 
			resources.ApplyResources(this.cmbCategoryFilter, "cmbCategoryFilter");
			this.cmbCategoryFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbCategoryFilter.FormattingEnabled = true;
			this.cmbCategoryFilter.Name = "cmbCategoryFilter";
			this.cmbCategoryFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbCategoryFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblSkeletonFilter
			// 
			resources.ApplyResources(this.lblSkeletonFilter, "lblSkeletonFilter");
			this.lblSkeletonFilter.Name = "lblSkeletonFilter";
			// 
			// cmbSkeletonFilter
			// 
			resources.ApplyResources(this.cmbSkeletonFilter, "cmbSkeletonFilter");
			this.cmbSkeletonFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSkeletonFilter.FormattingEnabled = true;
			this.cmbSkeletonFilter.Name = "cmbSkeletonFilter";
			this.cmbSkeletonFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbSkeletonFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblUserFilter
			// 
			resources.ApplyResources(this.lblUserFilter, "lblUserFilter");
			this.lblUserFilter.Name = "lblUserFilter";
			// 
			// cmbUserFilter
			// 
			resources.ApplyResources(this.cmbUserFilter, "cmbUserFilter");
			this.cmbUserFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbUserFilter.FormattingEnabled = true;
			this.cmbUserFilter.Name = "cmbUserFilter";
			this.cmbUserFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbUserFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblGroupCatalogueFilter
			// 
			resources.ApplyResources(this.lblGroupCatalogueFilter, "lblGroupCatalogueFilter");
			this.lblGroupCatalogueFilter.Name = "lblGroupCatalogueFilter";
			// 
			// cmbGroupCatalogueFilter
			// 
			resources.ApplyResources(this.cmbGroupCatalogueFilter, "cmbGroupCatalogueFilter");
			this.cmbGroupCatalogueFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbGroupCatalogueFilter.FormattingEnabled = true;
			this.cmbGroupCatalogueFilter.Name = "cmbGroupCatalogueFilter";
			this.cmbGroupCatalogueFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbGroupCatalogueFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblScenarioGroup
			// 
			resources.ApplyResources(this.lblScenarioGroup, "lblScenarioGroup");
			this.lblScenarioGroup.Name = "lblScenarioGroup";
			// 
			// cmbScenarioGroupFilter
			// 
			resources.ApplyResources(this.cmbScenarioGroupFilter, "cmbScenarioGroupFilter");
			this.cmbScenarioGroupFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbScenarioGroupFilter.FormattingEnabled = true;
			this.cmbScenarioGroupFilter.Name = "cmbScenarioGroupFilter";
			this.cmbScenarioGroupFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbScenarioGroupFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblModelTypeFilter
			// 
			resources.ApplyResources(this.lblModelTypeFilter, "lblModelTypeFilter");
			this.lblModelTypeFilter.Name = "lblModelTypeFilter";
			// 
			// cmbModelTypeFilter
			// 
			resources.ApplyResources(this.cmbModelTypeFilter, "cmbModelTypeFilter");
			this.cmbModelTypeFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbModelTypeFilter.FormattingEnabled = true;
			this.cmbModelTypeFilter.Name = "cmbModelTypeFilter";
			this.cmbModelTypeFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbModelTypeFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblVersionFilter
			// 
			resources.ApplyResources(this.lblVersionFilter, "lblVersionFilter");
			this.lblVersionFilter.Name = "lblVersionFilter";
			// 
			// cmbVersionFilter
			// 
			resources.ApplyResources(this.cmbVersionFilter, "cmbVersionFilter");
			this.cmbVersionFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbVersionFilter.FormattingEnabled = true;
			this.cmbVersionFilter.Name = "cmbVersionFilter";
			this.cmbVersionFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbVersionFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblEngineFilter
			// 
			resources.ApplyResources(this.lblEngineFilter, "lblEngineFilter");
			this.lblEngineFilter.Name = "lblEngineFilter";
			// 
			// cmbEngineFilter
			// 
			resources.ApplyResources(this.cmbEngineFilter, "cmbEngineFilter");
			this.cmbEngineFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbEngineFilter.FormattingEnabled = true;
			this.cmbEngineFilter.Name = "cmbEngineFilter";
			this.cmbEngineFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbEngineFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.lblSitePath, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.cmbSitePathFilter, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblComputationPath, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.cmbComputationPathFilter, 1, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// lblSitePath
			// 
			resources.ApplyResources(this.lblSitePath, "lblSitePath");
			this.lblSitePath.Name = "lblSitePath";
			// 
			// cmbSitePathFilter
			// 
			resources.ApplyResources(this.cmbSitePathFilter, "cmbSitePathFilter");
			this.cmbSitePathFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSitePathFilter.FormattingEnabled = true;
			this.cmbSitePathFilter.Name = "cmbSitePathFilter";
			this.cmbSitePathFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbSitePathFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// lblComputationPath
			// 
			resources.ApplyResources(this.lblComputationPath, "lblComputationPath");
			this.lblComputationPath.Name = "lblComputationPath";
			// 
			// cmbComputationPathFilter
			// 
			resources.ApplyResources(this.cmbComputationPathFilter, "cmbComputationPathFilter");
			this.cmbComputationPathFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbComputationPathFilter.FormattingEnabled = true;
			this.cmbComputationPathFilter.Name = "cmbComputationPathFilter";
			this.cmbComputationPathFilter.SelectedIndexChanged += new EventHandler(this.SelectedFilterChanged);
			this.cmbComputationPathFilter.DropDown += new EventHandler(this.FilterDropDown);
			// 
			// chbUseWorkspace
			// 
			resources.ApplyResources(this.chbUseWorkspace, "chbUseWorkspace");
			this.chbUseWorkspace.Name = "chbUseWorkspace";
			this.chbUseWorkspace.UseVisualStyleBackColor = true;
			// 
			// lblProjectsTableCaption
			// 
			resources.ApplyResources(this.lblProjectsTableCaption, "lblProjectsTableCaption");
			this.lblProjectsTableCaption.Name = "lblProjectsTableCaption";
			// 
			// lblTotal
			// 
			resources.ApplyResources(this.lblTotal, "lblTotal");
			this.lblTotal.Name = "lblTotal";
			// 
			// lblProjectCount
			// 
			resources.ApplyResources(this.lblProjectCount, "lblProjectCount");
			this.lblProjectCount.Name = "lblProjectCount";
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
			// 
			// UploadProjectDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.grbFilters);
			this.Controls.Add(this.lblProjectsTableCaption);
			this.Controls.Add(this.dgvProjectTable);
			this.Controls.Add(this.chbUseWorkspace);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.lblProjectCount);
			this.Name = "UploadProjectDialog";
			this.SizeGripStyle = SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)(this.dgvProjectTable)).EndInit();
			this.grbFilters.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
    }
}
