namespace FOG.License
{
    partial class SingleUserLicenseControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleUserLicenseControl));
            this.rbShowLicenseViewer = new System.Windows.Forms.RadioButton();
            this.pnlActivationFile = new System.Windows.Forms.Panel();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.txtActivationFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pntSingleKey = new System.Windows.Forms.Panel();
            this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlSerial = new System.Windows.Forms.Panel();
            this.chkPreviewEmail = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rbApplyLicenseFile = new System.Windows.Forms.RadioButton();
            this.rbApplySingleCode = new System.Windows.Forms.RadioButton();
            this.rbActivateWithSerial = new System.Windows.Forms.RadioButton();
            this.pnlActivationFile.SuspendLayout();
            this.pntSingleKey.SuspendLayout();
            this.pnlSerial.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbShowLicenseViewer
            // 
            this.rbShowLicenseViewer.AccessibleDescription = null;
            this.rbShowLicenseViewer.AccessibleName = null;
            resources.ApplyResources(this.rbShowLicenseViewer, "rbShowLicenseViewer");
            this.rbShowLicenseViewer.BackgroundImage = null;
            this.rbShowLicenseViewer.Font = null;
            this.rbShowLicenseViewer.Name = "rbShowLicenseViewer";
            this.rbShowLicenseViewer.TabStop = true;
            this.rbShowLicenseViewer.UseVisualStyleBackColor = true;
            this.rbShowLicenseViewer.Click += new System.EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // pnlActivationFile
            // 
            this.pnlActivationFile.AccessibleDescription = null;
            this.pnlActivationFile.AccessibleName = null;
            resources.ApplyResources(this.pnlActivationFile, "pnlActivationFile");
            this.pnlActivationFile.BackgroundImage = null;
            this.pnlActivationFile.Controls.Add(this.btnOpenFile);
            this.pnlActivationFile.Controls.Add(this.txtActivationFile);
            this.pnlActivationFile.Controls.Add(this.label7);
            this.pnlActivationFile.Font = null;
            this.pnlActivationFile.Name = "pnlActivationFile";
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.AccessibleDescription = null;
            this.btnOpenFile.AccessibleName = null;
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.BackgroundImage = null;
            this.btnOpenFile.Font = null;
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // txtActivationFile
            // 
            this.txtActivationFile.AccessibleDescription = null;
            this.txtActivationFile.AccessibleName = null;
            resources.ApplyResources(this.txtActivationFile, "txtActivationFile");
            this.txtActivationFile.BackgroundImage = null;
            this.txtActivationFile.Font = null;
            this.txtActivationFile.Name = "txtActivationFile";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // pntSingleKey
            // 
            this.pntSingleKey.AccessibleDescription = null;
            this.pntSingleKey.AccessibleName = null;
            resources.ApplyResources(this.pntSingleKey, "pntSingleKey");
            this.pntSingleKey.BackgroundImage = null;
            this.pntSingleKey.Controls.Add(this.txtActivationKey);
            this.pntSingleKey.Controls.Add(this.label6);
            this.pntSingleKey.Font = null;
            this.pntSingleKey.Name = "pntSingleKey";
            // 
            // txtActivationKey
            // 
            this.txtActivationKey.AccessibleDescription = null;
            this.txtActivationKey.AccessibleName = null;
            resources.ApplyResources(this.txtActivationKey, "txtActivationKey");
            this.txtActivationKey.BackgroundImage = null;
            this.txtActivationKey.Font = null;
            this.txtActivationKey.Name = "txtActivationKey";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // pnlSerial
            // 
            this.pnlSerial.AccessibleDescription = null;
            this.pnlSerial.AccessibleName = null;
            resources.ApplyResources(this.pnlSerial, "pnlSerial");
            this.pnlSerial.BackgroundImage = null;
            this.pnlSerial.Controls.Add(this.chkPreviewEmail);
            this.pnlSerial.Controls.Add(this.label5);
            this.pnlSerial.Controls.Add(this.txtEmail);
            this.pnlSerial.Controls.Add(this.txtName);
            this.pnlSerial.Controls.Add(this.label4);
            this.pnlSerial.Controls.Add(this.txtSerial);
            this.pnlSerial.Controls.Add(this.label2);
            this.pnlSerial.Font = null;
            this.pnlSerial.Name = "pnlSerial";
            // 
            // chkPreviewEmail
            // 
            this.chkPreviewEmail.AccessibleDescription = null;
            this.chkPreviewEmail.AccessibleName = null;
            resources.ApplyResources(this.chkPreviewEmail, "chkPreviewEmail");
            this.chkPreviewEmail.BackgroundImage = null;
            this.chkPreviewEmail.Font = null;
            this.chkPreviewEmail.Name = "chkPreviewEmail";
            this.chkPreviewEmail.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // txtEmail
            // 
            this.txtEmail.AccessibleDescription = null;
            this.txtEmail.AccessibleName = null;
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.BackgroundImage = null;
            this.txtEmail.Font = null;
            this.txtEmail.Name = "txtEmail";
            // 
            // txtName
            // 
            this.txtName.AccessibleDescription = null;
            this.txtName.AccessibleName = null;
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.BackgroundImage = null;
            this.txtName.Font = null;
            this.txtName.Name = "txtName";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // txtSerial
            // 
            this.txtSerial.AccessibleDescription = null;
            this.txtSerial.AccessibleName = null;
            resources.ApplyResources(this.txtSerial, "txtSerial");
            this.txtSerial.BackgroundImage = null;
            this.txtSerial.Font = null;
            this.txtSerial.Name = "txtSerial";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // rbApplyLicenseFile
            // 
            this.rbApplyLicenseFile.AccessibleDescription = null;
            this.rbApplyLicenseFile.AccessibleName = null;
            resources.ApplyResources(this.rbApplyLicenseFile, "rbApplyLicenseFile");
            this.rbApplyLicenseFile.BackgroundImage = null;
            this.rbApplyLicenseFile.Font = null;
            this.rbApplyLicenseFile.Name = "rbApplyLicenseFile";
            this.rbApplyLicenseFile.TabStop = true;
            this.rbApplyLicenseFile.UseVisualStyleBackColor = true;
            this.rbApplyLicenseFile.Click += new System.EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // rbApplySingleCode
            // 
            this.rbApplySingleCode.AccessibleDescription = null;
            this.rbApplySingleCode.AccessibleName = null;
            resources.ApplyResources(this.rbApplySingleCode, "rbApplySingleCode");
            this.rbApplySingleCode.BackgroundImage = null;
            this.rbApplySingleCode.Font = null;
            this.rbApplySingleCode.Name = "rbApplySingleCode";
            this.rbApplySingleCode.TabStop = true;
            this.rbApplySingleCode.UseVisualStyleBackColor = true;
            this.rbApplySingleCode.Click += new System.EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // rbActivateWithSerial
            // 
            this.rbActivateWithSerial.AccessibleDescription = null;
            this.rbActivateWithSerial.AccessibleName = null;
            resources.ApplyResources(this.rbActivateWithSerial, "rbActivateWithSerial");
            this.rbActivateWithSerial.BackgroundImage = null;
            this.rbActivateWithSerial.Font = null;
            this.rbActivateWithSerial.Name = "rbActivateWithSerial";
            this.rbActivateWithSerial.TabStop = true;
            this.rbActivateWithSerial.UseVisualStyleBackColor = true;
            this.rbActivateWithSerial.Click += new System.EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // SingleUserLicenseControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.rbShowLicenseViewer);
            this.Controls.Add(this.pnlActivationFile);
            this.Controls.Add(this.pntSingleKey);
            this.Controls.Add(this.pnlSerial);
            this.Controls.Add(this.rbApplyLicenseFile);
            this.Controls.Add(this.rbApplySingleCode);
            this.Controls.Add(this.rbActivateWithSerial);
            this.Font = null;
            this.Name = "SingleUserLicenseControl";
            this.pnlActivationFile.ResumeLayout(false);
            this.pnlActivationFile.PerformLayout();
            this.pntSingleKey.ResumeLayout(false);
            this.pntSingleKey.PerformLayout();
            this.pnlSerial.ResumeLayout(false);
            this.pnlSerial.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbShowLicenseViewer;
        private System.Windows.Forms.Panel pnlActivationFile;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.TextBox txtActivationFile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pntSingleKey;
        private System.Windows.Forms.TextBox txtActivationKey;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlSerial;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbApplyLicenseFile;
        private System.Windows.Forms.RadioButton rbApplySingleCode;
        private System.Windows.Forms.RadioButton rbActivateWithSerial;
        private System.Windows.Forms.CheckBox chkPreviewEmail;
    }
}
