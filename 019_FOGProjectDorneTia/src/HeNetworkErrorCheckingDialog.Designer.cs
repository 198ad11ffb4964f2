namespace FOG.Project.DorneTia
{
    internal sealed partial class HeNetworkErrorCheckingDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView m_dataGrid;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnPerformChecking;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnWarning;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnError;
        private System.Windows.Forms.ContextMenuStrip cmsFindNotUniqueIds;
        private System.Windows.Forms.ToolStripMenuItem miFindNotUniqueIds;
        private FOG.Common.FOGSplitButton btnFindNotUniqueLocalIds;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeNetworkErrorCheckingDialog));
            System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_dataGrid = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnWarning = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnError = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnPerformChecking = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.cmsFindNotUniqueIds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFindNotUniqueIds = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFindNotUniqueLocalIds = new FOG.Common.FOGSplitButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
            this.cmsFindNotUniqueIds.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dataGrid
            // 
            resources.ApplyResources(this.m_dataGrid, "m_dataGrid");
            this.m_dataGrid.AllowUserToAddRows = false;
            this.m_dataGrid.AllowUserToDeleteRows = false;
            this.m_dataGrid.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = System.Drawing.Color.Linen;
            this.m_dataGrid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.m_dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dataGrid.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.m_dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnWarning,
            this.columnError});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_dataGrid.DefaultCellStyle = defaultCellStyle;
            this.m_dataGrid.MultiSelect = false;
            this.m_dataGrid.Name = "m_dataGrid";
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dataGrid.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.m_dataGrid.RowHeadersVisible = false;
            this.m_dataGrid.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.m_dataGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.m_dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGrid.StandardTab = true;
            this.m_dataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGrid_CellPainting);
            // 
            // columnName
            // 
            this.columnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnWarning
            // 
            resources.ApplyResources(this.columnWarning, "columnWarning");
            this.columnWarning.Name = "columnWarning";
            this.columnWarning.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnError
            // 
            resources.ApplyResources(this.columnError, "columnError");
            this.columnError.Name = "columnError";
            this.columnError.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.CausesValidation = false;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnPerformChecking
            // 
            resources.ApplyResources(this.m_btnPerformChecking, "m_btnPerformChecking");
            this.m_btnPerformChecking.Name = "m_btnPerformChecking";
            this.m_btnPerformChecking.UseVisualStyleBackColor = true;
            this.m_btnPerformChecking.Click += new System.EventHandler(this.m_btnPerformChecking_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // cmsFindNotUniqueIds
            // 
            resources.ApplyResources(this.cmsFindNotUniqueIds, "cmsFindNotUniqueIds");
            this.cmsFindNotUniqueIds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFindNotUniqueIds});
            this.cmsFindNotUniqueIds.Name = "SelectionMenu";
            // 
            // miFindNotUniqueIds
            // 
            resources.ApplyResources(this.miFindNotUniqueIds, "miFindNotUniqueIds");
            this.miFindNotUniqueIds.Name = "miFindNotUniqueIds";
            this.miFindNotUniqueIds.Click += new System.EventHandler(this.miFindNotUniqueIds_Click);
            // 
            // btnFindNotUniqueLocalIds
            // 
            resources.ApplyResources(this.btnFindNotUniqueLocalIds, "btnFindNotUniqueLocalIds");
            this.btnFindNotUniqueLocalIds.ContextMenuStrip = this.cmsFindNotUniqueIds;
            this.btnFindNotUniqueLocalIds.Name = "btnFindNotUniqueLocalIds";
            this.btnFindNotUniqueLocalIds.ShowSplit = true;
            this.btnFindNotUniqueLocalIds.SplitMenuStrip = this.cmsFindNotUniqueIds;
            this.btnFindNotUniqueLocalIds.UseVisualStyleBackColor = true;
            this.btnFindNotUniqueLocalIds.Click += new System.EventHandler(this.btnFindNotUniqueLocalIds_Click);
            // 
            // HeNetworkErrorCheckingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.m_btnPerformChecking);
            this.Controls.Add(this.btnFindNotUniqueLocalIds);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_dataGrid);
            this.Name = "HeNetworkErrorCheckingDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
            this.cmsFindNotUniqueIds.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
