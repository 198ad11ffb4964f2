namespace FOG.License
{
	partial class LicenseFileManager
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseFileManager));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEngineTypes = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.ctrlMultilicenseViewer = new FOG.License.Gui.MouseEpanetLicenseControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // cmbEngineTypes
            // 
            this.cmbEngineTypes.AccessibleDescription = null;
            this.cmbEngineTypes.AccessibleName = null;
            resources.ApplyResources(this.cmbEngineTypes, "cmbEngineTypes");
            this.cmbEngineTypes.BackgroundImage = null;
            this.cmbEngineTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngineTypes.Font = null;
            this.cmbEngineTypes.FormattingEnabled = true;
            this.cmbEngineTypes.Name = "cmbEngineTypes";
            this.cmbEngineTypes.SelectedIndexChanged += new System.EventHandler(this.cmbEngineTypes_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ctrlMultilicenseViewer
            // 
            this.ctrlMultilicenseViewer.AccessibleDescription = null;
            this.ctrlMultilicenseViewer.AccessibleName = null;
            resources.ApplyResources(this.ctrlMultilicenseViewer, "ctrlMultilicenseViewer");
            this.ctrlMultilicenseViewer.BackgroundImage = null;
            this.ctrlMultilicenseViewer.CurrentLicenseChecker = null;
            this.ctrlMultilicenseViewer.Font = null;
            this.ctrlMultilicenseViewer.Name = "ctrlMultilicenseViewer";
            // 
            // LicenseFileManager
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.ctrlMultilicenseViewer);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbEngineTypes);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseFileManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LicenseFileManager_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbEngineTypes;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClose;
		private FOG.License.Gui.MouseEpanetLicenseControl ctrlMultilicenseViewer;
	}
}
