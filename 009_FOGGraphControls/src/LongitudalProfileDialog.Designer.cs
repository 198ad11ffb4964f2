namespace FOG.GraphControls
{
	partial class LongitudalProfileDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongitudalProfileDialog));
			this.ToolsPanel = new System.Windows.Forms.Panel();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.btnSelectFeature = new FOGToolStripCheckButton();
			this.btnClearSelection = new System.Windows.Forms.ToolStripButton();
			this.btnZoomIn = new FOGToolStripCheckButton();
			this.btnZoomOut = new FOGToolStripCheckButton();
			this.btnFullExtent = new System.Windows.Forms.ToolStripButton();
			this.btnPan = new FOGToolStripCheckButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnApplyChanges = new System.Windows.Forms.ToolStripButton();
			this.btnCancelChanges = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnIdentify = new FOGToolStripCheckButton();
			this.btnShowTable = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.btnShowHelp = new System.Windows.Forms.ToolStripButton();
			this.longitudalControl = new LongitudalControl();
			this.ToolsPanel.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolsPanel
			// 
			this.ToolsPanel.Controls.Add(this.toolBar);
			resources.ApplyResources(this.ToolsPanel, "ToolsPanel");
			this.ToolsPanel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.ToolsPanel.Name = "ToolsPanel";
			// 
			// toolBar
			// 
			this.toolBar.AllowMerge = false;
			this.toolBar.CanOverflow = false;
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnSelectFeature,
			this.btnClearSelection,
			this.btnZoomIn,
			this.btnZoomOut,
			this.btnFullExtent,
			this.btnPan,
			this.toolStripSeparator1,
			this.btnApplyChanges,
			this.btnCancelChanges,
			this.toolStripSeparator2,
			this.btnIdentify,
			this.btnShowTable,
			this.toolStripSeparator3,
			this.btnShowHelp});
			this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolBar.Name = "toolBar";
			// 
			// btnSelectFeature
			// 
			this.btnSelectFeature.Checked = true;
			this.btnSelectFeature.CheckOnClick = true;
			this.btnSelectFeature.CheckState = System.Windows.Forms.CheckState.Checked;
			this.btnSelectFeature.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnSelectFeature, "btnSelectFeature");
			this.btnSelectFeature.Name = "btnSelectFeature";
			this.btnSelectFeature.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			// 
			// btnClearSelection
			// 
			this.btnClearSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnClearSelection, "btnClearSelection");
			this.btnClearSelection.Name = "btnClearSelection";
			this.btnClearSelection.Click += new System.EventHandler(this.btnClearSelection_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.CheckOnClick = true;
			this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
			this.btnZoomIn.Name = "btnZoomIn";
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.CheckOnClick = true;
			this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
			this.btnZoomOut.Name = "btnZoomOut";
			// 
			// btnFullExtent
			// 
			this.btnFullExtent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnFullExtent, "btnFullExtent");
			this.btnFullExtent.Name = "btnFullExtent";
			this.btnFullExtent.Click += new System.EventHandler(this.btnFullExtent_Click);
			// 
			// btnPan
			// 
			this.btnPan.CheckOnClick = true;
			this.btnPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnPan, "btnPan");
			this.btnPan.Name = "btnPan";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// btnApplyChanges
			// 
			this.btnApplyChanges.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnApplyChanges, "btnApplyChanges");
			this.btnApplyChanges.Name = "btnApplyChanges";
			this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
			// 
			// btnCancelChanges
			// 
			this.btnCancelChanges.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnCancelChanges, "btnCancelChanges");
			this.btnCancelChanges.Name = "btnCancelChanges";
			this.btnCancelChanges.Click += new System.EventHandler(this.btnCancelChanges_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// btnIdentify
			// 
			this.btnIdentify.CheckOnClick = true;
			this.btnIdentify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnIdentify, "btnIdentify");
			this.btnIdentify.Name = "btnIdentify";
			// 
			// btnShowTable
			// 
			this.btnShowTable.CheckOnClick = true;
			this.btnShowTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnShowTable, "btnShowTable");
			this.btnShowTable.Name = "btnShowTable";
			this.btnShowTable.CheckedChanged += new System.EventHandler(this.btnShowTable_CheckedChanged);
			this.btnShowTable.Click += new System.EventHandler(this.btnShowTable_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// btnShowHelp
			// 
			this.btnShowHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnShowHelp, "btnShowHelp");
			this.btnShowHelp.Name = "btnShowHelp";
			this.btnShowHelp.Click += new System.EventHandler(this.btnShowHelp_Click);
			// 
			// longitudalControl
			// 
			resources.ApplyResources(this.longitudalControl, "longitudalControl");
			this.longitudalControl.BackColor = System.Drawing.Color.Transparent;
			this.longitudalControl.Name = "longitudalControl";
			// 
			// LongitudalProfileDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.longitudalControl);
			this.Controls.Add(this.ToolsPanel);
			this.Name = "LongitudalProfileDialog";
			resources.ApplyResources(this, "$this");
			this.ToolsPanel.ResumeLayout(false);
			this.ToolsPanel.PerformLayout();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel ToolsPanel;
		private LongitudalControl longitudalControl;
		private System.Windows.Forms.ToolStrip toolBar;
		private FOGToolStripCheckButton btnSelectFeature;
		private FOGToolStripCheckButton btnZoomIn;
		private FOGToolStripCheckButton btnZoomOut;
		private FOGToolStripCheckButton btnPan;
		private FOGToolStripCheckButton btnIdentify;
		private System.Windows.Forms.ToolStripButton btnFullExtent;
		private System.Windows.Forms.ToolStripButton btnClearSelection;
		private System.Windows.Forms.ToolStripButton btnShowTable;
		private System.Windows.Forms.ToolStripButton btnApplyChanges;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnCancelChanges;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton btnShowHelp;
	}
}
