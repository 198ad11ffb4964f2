namespace FOG.Project
{
    internal partial class OpenProjectDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dgvProjectTable;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grbFilters;
        private System.Windows.Forms.CheckBox chbUseWorkspace;
        private System.Windows.Forms.Label lblProjectsTableCaption;
        private System.Windows.Forms.Button btnOpenProject;
        private System.Windows.Forms.ComboBox cmbCityCatalogueFilter;
        private System.Windows.Forms.ComboBox cmbModelCatalogueFilter;
        private System.Windows.Forms.Label lblGroupCatalogueFilter;
        private System.Windows.Forms.Label lblCityCatalogueFilter;
        private System.Windows.Forms.Label lblEngineFilter;
        private System.Windows.Forms.ComboBox cmbEngineFilter;
        private System.Windows.Forms.Label lblSkeletonFilter;
        private System.Windows.Forms.Label lblVersionFilter;
        private System.Windows.Forms.ComboBox cmbVersionFilter;
        private System.Windows.Forms.ComboBox cmbSkeletonFilter;
        private System.Windows.Forms.Label lblCategoryFilter;
        private System.Windows.Forms.Label lblModelTypeFilter;
        private System.Windows.Forms.ComboBox cmbModelTypeFilter;
        private System.Windows.Forms.ComboBox cmbCategoryFilter;
        private System.Windows.Forms.Label lblBaseGroupFilter;
        private System.Windows.Forms.ComboBox cmbBaseGroupFilter;
        private System.Windows.Forms.Label lblScenarioGroupFilter;
        private System.Windows.Forms.ComboBox cmbScenarioGroupFilter;
        private System.Windows.Forms.Label lblUserFilter;
        private System.Windows.Forms.ComboBox cmbUserFilter;
        private System.Windows.Forms.Label lblSitePathFilter;
        private System.Windows.Forms.ComboBox cmbSitePathFilter;
        private System.Windows.Forms.Label lblComputationPathFilter;
        private System.Windows.Forms.ComboBox cmbComputationPathFilter;
        private System.Windows.Forms.Button btnDeleteProject;
        private System.Windows.Forms.Label lblTotalProjects;
        private System.Windows.Forms.Label lblProjectCount;
        private System.Windows.Forms.Button btnResetFilters;
        private System.Windows.Forms.CheckBox chbDownloadAsCopy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnHelp;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenProjectDialog));
            this.dgvProjectTable = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbFilters = new System.Windows.Forms.GroupBox();
            this.btnResetFilters = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCityCatalogueFilter = new System.Windows.Forms.Label();
            this.cmbCityCatalogueFilter = new System.Windows.Forms.ComboBox();
            this.lblBaseGroupFilter = new System.Windows.Forms.Label();
            this.cmbBaseGroupFilter = new System.Windows.Forms.ComboBox();
            this.lblCategoryFilter = new System.Windows.Forms.Label();
            this.cmbCategoryFilter = new System.Windows.Forms.ComboBox();
            this.lblSkeletonFilter = new System.Windows.Forms.Label();
            this.cmbSkeletonFilter = new System.Windows.Forms.ComboBox();
            this.lblUserFilter = new System.Windows.Forms.Label();
            this.cmbUserFilter = new System.Windows.Forms.ComboBox();
            this.lblGroupCatalogueFilter = new System.Windows.Forms.Label();
            this.cmbModelCatalogueFilter = new System.Windows.Forms.ComboBox();
            this.lblScenarioGroupFilter = new System.Windows.Forms.Label();
            this.cmbScenarioGroupFilter = new System.Windows.Forms.ComboBox();
            this.lblModelTypeFilter = new System.Windows.Forms.Label();
            this.cmbModelTypeFilter = new System.Windows.Forms.ComboBox();
            this.lblVersionFilter = new System.Windows.Forms.Label();
            this.cmbVersionFilter = new System.Windows.Forms.ComboBox();
            this.lblEngineFilter = new System.Windows.Forms.Label();
            this.cmbEngineFilter = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSitePathFilter = new System.Windows.Forms.Label();
            this.cmbSitePathFilter = new System.Windows.Forms.ComboBox();
            this.lblComputationPathFilter = new System.Windows.Forms.Label();
            this.cmbComputationPathFilter = new System.Windows.Forms.ComboBox();
            this.chbUseWorkspace = new System.Windows.Forms.CheckBox();
            this.lblProjectsTableCaption = new System.Windows.Forms.Label();
            this.btnOpenProject = new System.Windows.Forms.Button();
            this.btnDeleteProject = new System.Windows.Forms.Button();
            this.lblTotalProjects = new System.Windows.Forms.Label();
            this.lblProjectCount = new System.Windows.Forms.Label();
            this.chbDownloadAsCopy = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProjectTable)).BeginInit();
            this.grbFilters.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvProjectTable
            // 
            this.dgvProjectTable.AccessibleDescription = null;
            this.dgvProjectTable.AccessibleName = null;
            this.dgvProjectTable.AllowUserToAddRows = false;
            this.dgvProjectTable.AllowUserToDeleteRows = false;
            this.dgvProjectTable.AllowUserToResizeColumns = false;
            this.dgvProjectTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.SeaShell;
            this.dgvProjectTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvProjectTable, "dgvProjectTable");
            this.dgvProjectTable.BackgroundImage = null;
            this.dgvProjectTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProjectTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvProjectTable.Font = null;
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
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grbFilters
            // 
            this.grbFilters.AccessibleDescription = null;
            this.grbFilters.AccessibleName = null;
            resources.ApplyResources(this.grbFilters, "grbFilters");
            this.grbFilters.BackgroundImage = null;
            this.grbFilters.Controls.Add(this.btnResetFilters);
            this.grbFilters.Controls.Add(this.tableLayoutPanel1);
            this.grbFilters.Controls.Add(this.tableLayoutPanel2);
            this.grbFilters.Font = null;
            this.grbFilters.Name = "grbFilters";
            this.grbFilters.TabStop = false;
            // 
            // btnResetFilters
            // 
            this.btnResetFilters.AccessibleDescription = null;
            this.btnResetFilters.AccessibleName = null;
            resources.ApplyResources(this.btnResetFilters, "btnResetFilters");
            this.btnResetFilters.BackgroundImage = null;
            this.btnResetFilters.Font = null;
            this.btnResetFilters.Name = "btnResetFilters";
            this.btnResetFilters.UseVisualStyleBackColor = true;
            this.btnResetFilters.Click += new System.EventHandler(this.btnResetFilters_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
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
            this.tableLayoutPanel1.Controls.Add(this.cmbModelCatalogueFilter, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblScenarioGroupFilter, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbScenarioGroupFilter, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblModelTypeFilter, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbModelTypeFilter, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblVersionFilter, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbVersionFilter, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblEngineFilter, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbEngineFilter, 4, 3);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblCityCatalogueFilter
            // 
            this.lblCityCatalogueFilter.AccessibleDescription = null;
            this.lblCityCatalogueFilter.AccessibleName = null;
            resources.ApplyResources(this.lblCityCatalogueFilter, "lblCityCatalogueFilter");
            this.lblCityCatalogueFilter.Name = "lblCityCatalogueFilter";
            // 
            // cmbCityCatalogueFilter
            // 
            this.cmbCityCatalogueFilter.AccessibleDescription = null;
            this.cmbCityCatalogueFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbCityCatalogueFilter, "cmbCityCatalogueFilter");
            this.cmbCityCatalogueFilter.BackgroundImage = null;
            this.cmbCityCatalogueFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCityCatalogueFilter.Font = null;
            this.cmbCityCatalogueFilter.FormattingEnabled = true;
            this.cmbCityCatalogueFilter.Name = "cmbCityCatalogueFilter";
            this.cmbCityCatalogueFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbCityCatalogueFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbCityCatalogueFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblBaseGroupFilter
            // 
            this.lblBaseGroupFilter.AccessibleDescription = null;
            this.lblBaseGroupFilter.AccessibleName = null;
            resources.ApplyResources(this.lblBaseGroupFilter, "lblBaseGroupFilter");
            this.lblBaseGroupFilter.Name = "lblBaseGroupFilter";
            // 
            // cmbBaseGroupFilter
            // 
            this.cmbBaseGroupFilter.AccessibleDescription = null;
            this.cmbBaseGroupFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbBaseGroupFilter, "cmbBaseGroupFilter");
            this.cmbBaseGroupFilter.BackgroundImage = null;
            this.cmbBaseGroupFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseGroupFilter.Font = null;
            this.cmbBaseGroupFilter.FormattingEnabled = true;
            this.cmbBaseGroupFilter.Name = "cmbBaseGroupFilter";
            this.cmbBaseGroupFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbBaseGroupFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbBaseGroupFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblCategoryFilter
            // 
            this.lblCategoryFilter.AccessibleDescription = null;
            this.lblCategoryFilter.AccessibleName = null;
            resources.ApplyResources(this.lblCategoryFilter, "lblCategoryFilter");
            this.lblCategoryFilter.Name = "lblCategoryFilter";
            // 
            // cmbCategoryFilter
            // 
            this.cmbCategoryFilter.AccessibleDescription = null;
            this.cmbCategoryFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbCategoryFilter, "cmbCategoryFilter");
            this.cmbCategoryFilter.BackgroundImage = null;
            this.cmbCategoryFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategoryFilter.Font = null;
            this.cmbCategoryFilter.FormattingEnabled = true;
            this.cmbCategoryFilter.Name = "cmbCategoryFilter";
            this.cmbCategoryFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbCategoryFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbCategoryFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblSkeletonFilter
            // 
            this.lblSkeletonFilter.AccessibleDescription = null;
            this.lblSkeletonFilter.AccessibleName = null;
            resources.ApplyResources(this.lblSkeletonFilter, "lblSkeletonFilter");
            this.lblSkeletonFilter.Name = "lblSkeletonFilter";
            // 
            // cmbSkeletonFilter
            // 
            this.cmbSkeletonFilter.AccessibleDescription = null;
            this.cmbSkeletonFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbSkeletonFilter, "cmbSkeletonFilter");
            this.cmbSkeletonFilter.BackgroundImage = null;
            this.cmbSkeletonFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkeletonFilter.Font = null;
            this.cmbSkeletonFilter.FormattingEnabled = true;
            this.cmbSkeletonFilter.Name = "cmbSkeletonFilter";
            this.cmbSkeletonFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbSkeletonFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbSkeletonFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblUserFilter
            // 
            this.lblUserFilter.AccessibleDescription = null;
            this.lblUserFilter.AccessibleName = null;
            resources.ApplyResources(this.lblUserFilter, "lblUserFilter");
            this.lblUserFilter.Name = "lblUserFilter";
            // 
            // cmbUserFilter
            // 
            this.cmbUserFilter.AccessibleDescription = null;
            this.cmbUserFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbUserFilter, "cmbUserFilter");
            this.cmbUserFilter.BackgroundImage = null;
            this.cmbUserFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserFilter.Font = null;
            this.cmbUserFilter.FormattingEnabled = true;
            this.cmbUserFilter.Name = "cmbUserFilter";
            this.cmbUserFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbUserFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbUserFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblGroupCatalogueFilter
            // 
            this.lblGroupCatalogueFilter.AccessibleDescription = null;
            this.lblGroupCatalogueFilter.AccessibleName = null;
            resources.ApplyResources(this.lblGroupCatalogueFilter, "lblGroupCatalogueFilter");
            this.lblGroupCatalogueFilter.Name = "lblGroupCatalogueFilter";
            // 
            // cmbModelCatalogueFilter
            // 
            this.cmbModelCatalogueFilter.AccessibleDescription = null;
            this.cmbModelCatalogueFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbModelCatalogueFilter, "cmbModelCatalogueFilter");
            this.cmbModelCatalogueFilter.BackgroundImage = null;
            this.cmbModelCatalogueFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModelCatalogueFilter.Font = null;
            this.cmbModelCatalogueFilter.FormattingEnabled = true;
            this.cmbModelCatalogueFilter.Name = "cmbModelCatalogueFilter";
            this.cmbModelCatalogueFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbModelCatalogueFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbModelCatalogueFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblScenarioGroupFilter
            // 
            this.lblScenarioGroupFilter.AccessibleDescription = null;
            this.lblScenarioGroupFilter.AccessibleName = null;
            resources.ApplyResources(this.lblScenarioGroupFilter, "lblScenarioGroupFilter");
            this.lblScenarioGroupFilter.Name = "lblScenarioGroupFilter";
            // 
            // cmbScenarioGroupFilter
            // 
            this.cmbScenarioGroupFilter.AccessibleDescription = null;
            this.cmbScenarioGroupFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbScenarioGroupFilter, "cmbScenarioGroupFilter");
            this.cmbScenarioGroupFilter.BackgroundImage = null;
            this.cmbScenarioGroupFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScenarioGroupFilter.Font = null;
            this.cmbScenarioGroupFilter.FormattingEnabled = true;
            this.cmbScenarioGroupFilter.Name = "cmbScenarioGroupFilter";
            this.cmbScenarioGroupFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbScenarioGroupFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbScenarioGroupFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblModelTypeFilter
            // 
            this.lblModelTypeFilter.AccessibleDescription = null;
            this.lblModelTypeFilter.AccessibleName = null;
            resources.ApplyResources(this.lblModelTypeFilter, "lblModelTypeFilter");
            this.lblModelTypeFilter.Name = "lblModelTypeFilter";
            // 
            // cmbModelTypeFilter
            // 
            this.cmbModelTypeFilter.AccessibleDescription = null;
            this.cmbModelTypeFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbModelTypeFilter, "cmbModelTypeFilter");
            this.cmbModelTypeFilter.BackgroundImage = null;
            this.cmbModelTypeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModelTypeFilter.Font = null;
            this.cmbModelTypeFilter.FormattingEnabled = true;
            this.cmbModelTypeFilter.Name = "cmbModelTypeFilter";
            this.cmbModelTypeFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbModelTypeFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbModelTypeFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblVersionFilter
            // 
            this.lblVersionFilter.AccessibleDescription = null;
            this.lblVersionFilter.AccessibleName = null;
            resources.ApplyResources(this.lblVersionFilter, "lblVersionFilter");
            this.lblVersionFilter.Name = "lblVersionFilter";
            // 
            // cmbVersionFilter
            // 
            this.cmbVersionFilter.AccessibleDescription = null;
            this.cmbVersionFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbVersionFilter, "cmbVersionFilter");
            this.cmbVersionFilter.BackgroundImage = null;
            this.cmbVersionFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersionFilter.Font = null;
            this.cmbVersionFilter.FormattingEnabled = true;
            this.cmbVersionFilter.Name = "cmbVersionFilter";
            this.cmbVersionFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbVersionFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbVersionFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblEngineFilter
            // 
            this.lblEngineFilter.AccessibleDescription = null;
            this.lblEngineFilter.AccessibleName = null;
            resources.ApplyResources(this.lblEngineFilter, "lblEngineFilter");
            this.lblEngineFilter.Name = "lblEngineFilter";
            // 
            // cmbEngineFilter
            // 
            this.cmbEngineFilter.AccessibleDescription = null;
            this.cmbEngineFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbEngineFilter, "cmbEngineFilter");
            this.cmbEngineFilter.BackgroundImage = null;
            this.cmbEngineFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngineFilter.Font = null;
            this.cmbEngineFilter.FormattingEnabled = true;
            this.cmbEngineFilter.Name = "cmbEngineFilter";
            this.cmbEngineFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbEngineFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbEngineFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AccessibleDescription = null;
            this.tableLayoutPanel2.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackgroundImage = null;
            this.tableLayoutPanel2.Controls.Add(this.lblSitePathFilter, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbSitePathFilter, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblComputationPathFilter, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbComputationPathFilter, 1, 1);
            this.tableLayoutPanel2.Font = null;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lblSitePathFilter
            // 
            this.lblSitePathFilter.AccessibleDescription = null;
            this.lblSitePathFilter.AccessibleName = null;
            resources.ApplyResources(this.lblSitePathFilter, "lblSitePathFilter");
            this.lblSitePathFilter.Name = "lblSitePathFilter";
            // 
            // cmbSitePathFilter
            // 
            this.cmbSitePathFilter.AccessibleDescription = null;
            this.cmbSitePathFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbSitePathFilter, "cmbSitePathFilter");
            this.cmbSitePathFilter.BackgroundImage = null;
            this.cmbSitePathFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSitePathFilter.Font = null;
            this.cmbSitePathFilter.FormattingEnabled = true;
            this.cmbSitePathFilter.Name = "cmbSitePathFilter";
            this.cmbSitePathFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbSitePathFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbSitePathFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // lblComputationPathFilter
            // 
            this.lblComputationPathFilter.AccessibleDescription = null;
            this.lblComputationPathFilter.AccessibleName = null;
            resources.ApplyResources(this.lblComputationPathFilter, "lblComputationPathFilter");
            this.lblComputationPathFilter.Name = "lblComputationPathFilter";
            // 
            // cmbComputationPathFilter
            // 
            this.cmbComputationPathFilter.AccessibleDescription = null;
            this.cmbComputationPathFilter.AccessibleName = null;
            resources.ApplyResources(this.cmbComputationPathFilter, "cmbComputationPathFilter");
            this.cmbComputationPathFilter.BackgroundImage = null;
            this.cmbComputationPathFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComputationPathFilter.Font = null;
            this.cmbComputationPathFilter.FormattingEnabled = true;
            this.cmbComputationPathFilter.Name = "cmbComputationPathFilter";
            this.cmbComputationPathFilter.SelectedIndexChanged += new System.EventHandler(this.SelectedFilterChanged);
            this.cmbComputationPathFilter.DropDownClosed += new System.EventHandler(this.FilterDropDownClosed);
            this.cmbComputationPathFilter.DropDown += new System.EventHandler(this.FilterDropDown);
            // 
            // chbUseWorkspace
            // 
            this.chbUseWorkspace.AccessibleDescription = null;
            this.chbUseWorkspace.AccessibleName = null;
            resources.ApplyResources(this.chbUseWorkspace, "chbUseWorkspace");
            this.chbUseWorkspace.BackgroundImage = null;
            this.chbUseWorkspace.Font = null;
            this.chbUseWorkspace.Name = "chbUseWorkspace";
            this.chbUseWorkspace.UseVisualStyleBackColor = true;
            this.chbUseWorkspace.CheckedChanged += new System.EventHandler(this.chbUseWorkspace_CheckedChanged);
            // 
            // lblProjectsTableCaption
            // 
            this.lblProjectsTableCaption.AccessibleDescription = null;
            this.lblProjectsTableCaption.AccessibleName = null;
            resources.ApplyResources(this.lblProjectsTableCaption, "lblProjectsTableCaption");
            this.lblProjectsTableCaption.Name = "lblProjectsTableCaption";
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.AccessibleDescription = null;
            this.btnOpenProject.AccessibleName = null;
            resources.ApplyResources(this.btnOpenProject, "btnOpenProject");
            this.btnOpenProject.Font = null;
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.UseCompatibleTextRendering = true;
            this.btnOpenProject.UseVisualStyleBackColor = true;
            this.btnOpenProject.Click += new System.EventHandler(this.btnOpenProject_Click);
            // 
            // btnDeleteProject
            // 
            this.btnDeleteProject.AccessibleDescription = null;
            this.btnDeleteProject.AccessibleName = null;
            resources.ApplyResources(this.btnDeleteProject, "btnDeleteProject");
            this.btnDeleteProject.BackgroundImage = null;
            this.btnDeleteProject.Font = null;
            this.btnDeleteProject.Name = "btnDeleteProject";
            this.btnDeleteProject.UseVisualStyleBackColor = true;
            this.btnDeleteProject.Click += new System.EventHandler(this.btnDeleteProject_Click);
            // 
            // lblTotalProjects
            // 
            this.lblTotalProjects.AccessibleDescription = null;
            this.lblTotalProjects.AccessibleName = null;
            resources.ApplyResources(this.lblTotalProjects, "lblTotalProjects");
            this.lblTotalProjects.Name = "lblTotalProjects";
            // 
            // lblProjectCount
            // 
            this.lblProjectCount.AccessibleDescription = null;
            this.lblProjectCount.AccessibleName = null;
            resources.ApplyResources(this.lblProjectCount, "lblProjectCount");
            this.lblProjectCount.Font = null;
            this.lblProjectCount.Name = "lblProjectCount";
            // 
            // chbDownloadAsCopy
            // 
            this.chbDownloadAsCopy.AccessibleDescription = null;
            this.chbDownloadAsCopy.AccessibleName = null;
            resources.ApplyResources(this.chbDownloadAsCopy, "chbDownloadAsCopy");
            this.chbDownloadAsCopy.BackgroundImage = null;
            this.chbDownloadAsCopy.Font = null;
            this.chbDownloadAsCopy.Name = "chbDownloadAsCopy";
            this.chbDownloadAsCopy.UseVisualStyleBackColor = true;
            this.chbDownloadAsCopy.CheckedChanged += new System.EventHandler(this.chbDownloadAsCopy_CheckedChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleDescription = null;
            this.btnHelp.AccessibleName = null;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.BackgroundImage = null;
            this.btnHelp.Font = null;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // OpenProjectDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbFilters);
            this.Controls.Add(this.lblProjectsTableCaption);
            this.Controls.Add(this.btnOpenProject);
            this.Controls.Add(this.chbUseWorkspace);
            this.Controls.Add(this.dgvProjectTable);
            this.Controls.Add(this.btnDeleteProject);
            this.Controls.Add(this.chbDownloadAsCopy);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTotalProjects);
            this.Controls.Add(this.lblProjectCount);
            this.Font = null;
            this.Name = "OpenProjectDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OpenProjectDialog_FormClosing);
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
