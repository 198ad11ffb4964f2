namespace FOG.Project
{
	partial class FOGValidationsVisualizingDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGValidationsVisualizingDialog));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.label1 = new System.Windows.Forms.Label();
			this.dvResults = new System.Windows.Forms.DataGridView();
			this.ObjectNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MessageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.KeepValueColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnKeepNone = new System.Windows.Forms.Button();
			this.btnKeepAll = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dvResults)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dvResults
			// 
			this.dvResults.AllowUserToAddRows = false;
			this.dvResults.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dvResults.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dvResults, "dvResults");
			this.dvResults.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			this.dvResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ObjectNameColumn,
            this.MessageColumn,
            this.KeepValueColumn});
			this.dvResults.Name = "dvResults";
			this.dvResults.RowHeadersVisible = false;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dvResults.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dvResults.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// ObjectNameColumn
			// 
			this.ObjectNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ObjectNameColumn.FillWeight = 70F;
			this.ObjectNameColumn.Frozen = true;
			resources.ApplyResources(this.ObjectNameColumn, "ObjectNameColumn");
			this.ObjectNameColumn.Name = "ObjectNameColumn";
			this.ObjectNameColumn.ReadOnly = true;
			// 
			// MessageColumn
			// 
			this.MessageColumn.FillWeight = 500F;
			this.MessageColumn.Frozen = true;
			resources.ApplyResources(this.MessageColumn, "MessageColumn");
			this.MessageColumn.Name = "MessageColumn";
			this.MessageColumn.ReadOnly = true;
			// 
			// KeepValueColumn
			// 
			this.KeepValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.KeepValueColumn.FillWeight = 200F;
			this.KeepValueColumn.Frozen = true;
			resources.ApplyResources(this.KeepValueColumn, "KeepValueColumn");
			this.KeepValueColumn.Name = "KeepValueColumn";
			this.KeepValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnKeepNone
			// 
			resources.ApplyResources(this.btnKeepNone, "btnKeepNone");
			this.btnKeepNone.Name = "btnKeepNone";
			this.btnKeepNone.UseVisualStyleBackColor = true;
			this.btnKeepNone.Click += new System.EventHandler(this.btnKeepNone_Click);
			// 
			// btnKeepAll
			// 
			resources.ApplyResources(this.btnKeepAll, "btnKeepAll");
			this.btnKeepAll.Name = "btnKeepAll";
			this.btnKeepAll.UseVisualStyleBackColor = true;
			this.btnKeepAll.Click += new System.EventHandler(this.btnKeepAll_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// FOGValidationsVisualizingDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnKeepAll);
			this.Controls.Add(this.btnKeepNone);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dvResults);
			this.Controls.Add(this.label1);
			this.Name = "FOGValidationsVisualizingDialog";
			((System.ComponentModel.ISupportInitialize)(this.dvResults)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dvResults;
		private System.Windows.Forms.DataGridViewTextBoxColumn ObjectNameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn MessageColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn KeepValueColumn;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnKeepNone;
		private System.Windows.Forms.Button btnKeepAll;
		private System.Windows.Forms.Button btnHelp;
	}
}
