namespace FOG.Project.Results.ResultLayers
{
    internal sealed partial class ResultLayersManagerDialog
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultLayersManagerDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnClose = new System.Windows.Forms.Button();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.LayerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FullLayerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonShowLayers = new System.Windows.Forms.Button();
            this.btnSelectionManager = new FOG.Common.FOGSplitButton();
            this.contextMenuSelectionCommands = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.contextMenuSelectionCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = null;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dataGrid
            // 
            this.dataGrid.AccessibleDescription = null;
            this.dataGrid.AccessibleName = null;
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
            this.dataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGrid, "dataGrid");
            this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid.BackgroundImage = null;
            this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LayerName,
            this.IsVisible,
            this.FullLayerName});
            this.dataGrid.Font = null;
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dataGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid.StandardTab = true;
            this.dataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGrid_CellPainting);
            // 
            // LayerName
            // 
            resources.ApplyResources(this.LayerName, "LayerName");
            this.LayerName.Name = "LayerName";
            this.LayerName.ReadOnly = true;
            this.LayerName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // IsVisible
            // 
            this.IsVisible.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.IsVisible, "IsVisible");
            this.IsVisible.Name = "IsVisible";
            this.IsVisible.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsVisible.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // FullLayerName
            // 
            this.FullLayerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.FullLayerName, "FullLayerName");
            this.FullLayerName.Name = "FullLayerName";
            this.FullLayerName.ReadOnly = true;
            // 
            // buttonShowLayers
            // 
            this.buttonShowLayers.AccessibleDescription = null;
            this.buttonShowLayers.AccessibleName = null;
            resources.ApplyResources(this.buttonShowLayers, "buttonShowLayers");
            this.buttonShowLayers.BackgroundImage = null;
            this.buttonShowLayers.Font = null;
            this.buttonShowLayers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonShowLayers.Name = "buttonShowLayers";
            this.buttonShowLayers.UseVisualStyleBackColor = true;
            this.buttonShowLayers.Click += new System.EventHandler(this.buttonShowLayers_Click);
            // 
            // btnSelectionManager
            // 
            this.btnSelectionManager.AccessibleDescription = null;
            this.btnSelectionManager.AccessibleName = null;
            resources.ApplyResources(this.btnSelectionManager, "btnSelectionManager");
            this.btnSelectionManager.BackgroundImage = null;
            this.btnSelectionManager.ContextMenuStrip = this.contextMenuSelectionCommands;
            this.btnSelectionManager.Font = null;
            this.btnSelectionManager.Name = "btnSelectionManager";
            this.btnSelectionManager.ShowSplit = true;
            this.btnSelectionManager.SplitMenuStrip = this.contextMenuSelectionCommands;
            this.btnSelectionManager.UseVisualStyleBackColor = true;
            this.btnSelectionManager.Click += new System.EventHandler(this.btnSelectionManager_Click);
            // 
            // contextMenuSelectionCommands
            // 
            this.contextMenuSelectionCommands.AccessibleDescription = null;
            this.contextMenuSelectionCommands.AccessibleName = null;
            resources.ApplyResources(this.contextMenuSelectionCommands, "contextMenuSelectionCommands");
            this.contextMenuSelectionCommands.BackgroundImage = null;
            this.contextMenuSelectionCommands.Font = null;
            this.contextMenuSelectionCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeselectAll,
            this.menuItemInvertSelection});
            this.contextMenuSelectionCommands.Name = "contextMenuStrip1";
            // 
            // menuItemDeselectAll
            // 
            this.menuItemDeselectAll.AccessibleDescription = null;
            this.menuItemDeselectAll.AccessibleName = null;
            resources.ApplyResources(this.menuItemDeselectAll, "menuItemDeselectAll");
            this.menuItemDeselectAll.BackgroundImage = null;
            this.menuItemDeselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuItemDeselectAll.Name = "menuItemDeselectAll";
            this.menuItemDeselectAll.ShortcutKeyDisplayString = null;
            this.menuItemDeselectAll.Click += new System.EventHandler(this.menuItemDeselectAll_Click);
            // 
            // menuItemInvertSelection
            // 
            this.menuItemInvertSelection.AccessibleDescription = null;
            this.menuItemInvertSelection.AccessibleName = null;
            resources.ApplyResources(this.menuItemInvertSelection, "menuItemInvertSelection");
            this.menuItemInvertSelection.BackgroundImage = null;
            this.menuItemInvertSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuItemInvertSelection.Name = "menuItemInvertSelection";
            this.menuItemInvertSelection.ShortcutKeyDisplayString = null;
            this.menuItemInvertSelection.Click += new System.EventHandler(this.menuItemInvertSelection_Click);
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
            // ResultLayersManagerDialog
            // 
            this.AcceptButton = this.buttonShowLayers;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.btnSelectionManager);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.buttonShowLayers);
            this.Font = null;
            this.Name = "ResultLayersManagerDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.contextMenuSelectionCommands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridView dataGrid;
        private System.Windows.Forms.Button buttonShowLayers;
        private System.Windows.Forms.DataGridViewTextBoxColumn LayerName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsVisible;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullLayerName;
        private FOG.Common.FOGSplitButton btnSelectionManager;
        private System.Windows.Forms.ContextMenuStrip contextMenuSelectionCommands;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeselectAll;
        private System.Windows.Forms.ToolStripMenuItem menuItemInvertSelection;
        private System.Windows.Forms.Button btnHelp;
    }
}
