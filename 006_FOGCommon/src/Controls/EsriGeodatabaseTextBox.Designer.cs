namespace FOG.Common.Controls
{
	partial class EsriGeodatabaseTextBox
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EsriGeodatabaseTextBox));
			this.btnSelectPath = new System.Windows.Forms.Button();
			this.txtWorkspacePath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnSelectPath
			// 
			resources.ApplyResources(this.btnSelectPath, "btnSelectPath");
			this.btnSelectPath.Name = "btnSelectPath";
			this.btnSelectPath.UseCompatibleTextRendering = true;
			this.btnSelectPath.UseVisualStyleBackColor = true;
			this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
			// 
			// txtWorkspacePath
			// 
			resources.ApplyResources(this.txtWorkspacePath, "txtWorkspacePath");
			this.txtWorkspacePath.Name = "txtWorkspacePath";
			this.txtWorkspacePath.ReadOnly = true;
			// 
			// EsriGeodatabaseTextBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.txtWorkspacePath);
			this.Controls.Add(this.btnSelectPath);
			this.Name = "EsriGeodatabaseTextBox";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnSelectPath;
		private System.Windows.Forms.TextBox txtWorkspacePath;
	}
}
