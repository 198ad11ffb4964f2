namespace FOG.License.Gui
{
	partial class MouseEpanetLicenseControl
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

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MouseEpanetLicenseControl));
            this.rbConcurrentLicense = new System.Windows.Forms.RadioButton();
            this.rbLocalLicense = new System.Windows.Forms.RadioButton();
            this.concurrentUserLicenseControl = new ConcurrentUserLicenseControl();
            this.singleUserLicenseControl = new SingleUserLicenseControl();
            this.SuspendLayout();
            // 
            // rbConcurrentLicense
            // 
            this.rbConcurrentLicense.AccessibleDescription = null;
            this.rbConcurrentLicense.AccessibleName = null;
            resources.ApplyResources(this.rbConcurrentLicense, "rbConcurrentLicense");
            this.rbConcurrentLicense.BackgroundImage = null;
            this.rbConcurrentLicense.Font = null;
            this.rbConcurrentLicense.Name = "rbConcurrentLicense";
            this.rbConcurrentLicense.UseVisualStyleBackColor = true;
            this.rbConcurrentLicense.CheckedChanged += new System.EventHandler(this.LicenseLocationOption_CheckedChanged);
            // 
            // rbLocalLicense
            // 
            this.rbLocalLicense.AccessibleDescription = null;
            this.rbLocalLicense.AccessibleName = null;
            resources.ApplyResources(this.rbLocalLicense, "rbLocalLicense");
            this.rbLocalLicense.BackgroundImage = null;
            this.rbLocalLicense.Checked = true;
            this.rbLocalLicense.Font = null;
            this.rbLocalLicense.Name = "rbLocalLicense";
            this.rbLocalLicense.TabStop = true;
            this.rbLocalLicense.UseVisualStyleBackColor = true;
            this.rbLocalLicense.CheckedChanged += new System.EventHandler(this.LicenseLocationOption_CheckedChanged);
            // 
            // concurrentUserLicenseControl
            // 
            this.concurrentUserLicenseControl.AccessibleDescription = null;
            this.concurrentUserLicenseControl.AccessibleName = null;
            resources.ApplyResources(this.concurrentUserLicenseControl, "concurrentUserLicenseControl");
            this.concurrentUserLicenseControl.BackgroundImage = null;
            this.concurrentUserLicenseControl.CurrentLicenseChecker = null;
            this.concurrentUserLicenseControl.Font = null;
            this.concurrentUserLicenseControl.Name = "concurrentUserLicenseControl";
            // 
            // singleUserLicenseControl
            // 
            this.singleUserLicenseControl.AccessibleDescription = null;
            this.singleUserLicenseControl.AccessibleName = null;
            resources.ApplyResources(this.singleUserLicenseControl, "singleUserLicenseControl");
            this.singleUserLicenseControl.BackgroundImage = null;
            this.singleUserLicenseControl.CurrentLicenseChecker = null;
            this.singleUserLicenseControl.Font = null;
            this.singleUserLicenseControl.Name = "singleUserLicenseControl";
            // 
            // MouseEpanetLicenseControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.singleUserLicenseControl);
            this.Controls.Add(this.concurrentUserLicenseControl);
            this.Controls.Add(this.rbConcurrentLicense);
            this.Controls.Add(this.rbLocalLicense);
            this.Font = null;
            this.Name = "MouseEpanetLicenseControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		private ConcurrentUserLicenseControl concurrentUserLicenseControl;
		private SingleUserLicenseControl singleUserLicenseControl;
		#endregion
		private System.Windows.Forms.RadioButton rbConcurrentLicense;
		private System.Windows.Forms.RadioButton rbLocalLicense;
	}
}
