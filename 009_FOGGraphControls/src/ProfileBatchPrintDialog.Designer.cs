using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common.Properties;

namespace FOG.GraphControls
{
	partial class ProfileBatchPrintDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileBatchPrintDialog));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnHelp = new System.Windows.Forms.Button();
			this.gbSmartNames = new System.Windows.Forms.GroupBox();
			this.lblSmartInvitation = new System.Windows.Forms.Label();
			this.txtOutputDirectory = new FOG.Common.Controls.FolderPathControl();
			this.label2 = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSelectAll = new System.Windows.Forms.ToolStripButton();
			this.btnDecelectAll = new System.Windows.Forms.ToolStripButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dgvProfiles = new System.Windows.Forms.DataGridView();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1.SuspendLayout();
			this.gbSmartNames.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvProfiles)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnHelp);
			this.panel1.Controls.Add(this.gbSmartNames);
			this.panel1.Controls.Add(this.txtOutputDirectory);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.dgvProfiles);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			// 
			// gbSmartNames
			// 
			this.gbSmartNames.Controls.Add(this.lblSmartInvitation);
			resources.ApplyResources(this.gbSmartNames, "gbSmartNames");
			this.gbSmartNames.Name = "gbSmartNames";
			this.gbSmartNames.TabStop = false;
			// 
			// lblSmartInvitation
			// 
			resources.ApplyResources(this.lblSmartInvitation, "lblSmartInvitation");
			this.lblSmartInvitation.Name = "lblSmartInvitation";
			// 
			// txtOutputDirectory
			// 
			resources.ApplyResources(this.txtOutputDirectory, "txtOutputDirectory");
			this.txtOutputDirectory.Description = null;
			this.txtOutputDirectory.Name = "txtOutputDirectory";
			this.txtOutputDirectory.ShowNewFolderButton = true;
			this.txtOutputDirectory.UseLabelAsPathStorage = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectAll,
            this.btnDecelectAll});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnDecelectAll
			// 
			this.btnDecelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnDecelectAll, "btnDecelectAll");
			this.btnDecelectAll.Name = "btnDecelectAll";
			this.btnDecelectAll.Click += new System.EventHandler(this.btnDecelectAll_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// dgvProfiles
			// 
			this.dgvProfiles.AllowUserToAddRows = false;
			this.dgvProfiles.AllowUserToDeleteRows = false;
			this.dgvProfiles.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
			this.dgvProfiles.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dgvProfiles, "dgvProfiles");
			this.dgvProfiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvProfiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName});
			this.dgvProfiles.Name = "dgvProfiles";
			this.dgvProfiles.RowHeadersVisible = false;
			this.dgvProfiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// colName
			// 
			this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.colName, "colName");
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			// 
			// ProfileBatchPrintDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProfileBatchPrintDialog";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.gbSmartNames.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvProfiles)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.GroupBox gbSmartNames;
		private System.Windows.Forms.Label lblSmartInvitation;
		private FOG.Common.Controls.FolderPathControl txtOutputDirectory;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSelectAll;
		private System.Windows.Forms.ToolStripButton btnDecelectAll;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGridView dgvProfiles;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
	}
}
