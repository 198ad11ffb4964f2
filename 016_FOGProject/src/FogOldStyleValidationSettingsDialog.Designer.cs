namespace FOG.Project
{
    /// <summary>
    /// Dialog for choosing the layers to be validated
    /// </summary>
    public partial class FogOldStyleValidationSettingsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckedListBox clbCheckingItems;
        private FOG.Common.FOGSplitButton btnSelectionManager;
        private System.Windows.Forms.ContextMenuStrip selectionMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem btnInvertSelection;
        private System.Windows.Forms.ToolStripMenuItem btnUnselectAll;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogOldStyleValidationSettingsDialog));
            this.btnOK = new System.Windows.Forms.Button();
            this.clbCheckingItems = new System.Windows.Forms.CheckedListBox();
            this.btnSelectionManager = new FOG.Common.FOGSplitButton();
            this.selectionMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.lblCaption = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.selectionMenuStrip.SuspendLayout();
            this.SuspendLayout();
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
            // 
            // clbCheckingItems
            // 
            this.clbCheckingItems.AccessibleDescription = null;
            this.clbCheckingItems.AccessibleName = null;
            resources.ApplyResources(this.clbCheckingItems, "clbCheckingItems");
            this.clbCheckingItems.BackgroundImage = null;
            this.clbCheckingItems.CheckOnClick = true;
            this.clbCheckingItems.Font = null;
            this.clbCheckingItems.FormattingEnabled = true;
            this.clbCheckingItems.Name = "clbCheckingItems";
            // 
            // btnSelectionManager
            // 
            this.btnSelectionManager.AccessibleDescription = null;
            this.btnSelectionManager.AccessibleName = null;
            resources.ApplyResources(this.btnSelectionManager, "btnSelectionManager");
            this.btnSelectionManager.BackgroundImage = null;
            this.btnSelectionManager.ContextMenuStrip = this.selectionMenuStrip;
            this.btnSelectionManager.Font = null;
            this.btnSelectionManager.Name = "btnSelectionManager";
            this.btnSelectionManager.ShowSplit = true;
            this.btnSelectionManager.SplitMenuStrip = this.selectionMenuStrip;
            this.btnSelectionManager.UseVisualStyleBackColor = true;
            this.btnSelectionManager.Click += new System.EventHandler(this.btnSelectionManager_Click);
            // 
            // selectionMenuStrip
            // 
            this.selectionMenuStrip.AccessibleDescription = null;
            this.selectionMenuStrip.AccessibleName = null;
            resources.ApplyResources(this.selectionMenuStrip, "selectionMenuStrip");
            this.selectionMenuStrip.BackgroundImage = null;
            this.selectionMenuStrip.Font = null;
            this.selectionMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnInvertSelection,
            this.btnUnselectAll});
            this.selectionMenuStrip.Name = "selectionMenuStrip";
            this.selectionMenuStrip.ShowImageMargin = false;
            // 
            // btnInvertSelection
            // 
            this.btnInvertSelection.AccessibleDescription = null;
            this.btnInvertSelection.AccessibleName = null;
            resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
            this.btnInvertSelection.BackgroundImage = null;
            this.btnInvertSelection.Name = "btnInvertSelection";
            this.btnInvertSelection.ShortcutKeyDisplayString = null;
            this.btnInvertSelection.Click += new System.EventHandler(this.btnInvertSelection_Click);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.AccessibleDescription = null;
            this.btnUnselectAll.AccessibleName = null;
            resources.ApplyResources(this.btnUnselectAll, "btnUnselectAll");
            this.btnUnselectAll.BackgroundImage = null;
            this.btnUnselectAll.Name = "btnUnselectAll";
            this.btnUnselectAll.ShortcutKeyDisplayString = null;
            this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // lblCaption
            // 
            this.lblCaption.AccessibleDescription = null;
            this.lblCaption.AccessibleName = null;
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Font = null;
            this.lblCaption.Name = "lblCaption";
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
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
            // FogOldStyleValidationSettingsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.btnSelectionManager);
            this.Controls.Add(this.clbCheckingItems);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.Font = null;
            this.Name = "FogOldStyleValidationSettingsDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.selectionMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
