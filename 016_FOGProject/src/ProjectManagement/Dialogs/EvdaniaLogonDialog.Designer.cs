namespace FOG.Project.ProjectManagement.Dialogs
{
    partial class EvdaniaLogonDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Button btnHelp;
        private UserNameControl userNameControl;
        private OpenProjectControl openProjectControl;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvdaniaLogonDialog));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.userNameControl = new FOG.Project.ProjectManagement.Dialogs.UserNameControl();
            this.openProjectControl = new FOG.Project.ProjectManagement.Dialogs.OpenProjectControl();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // logoPicture
            // 
            resources.ApplyResources(this.logoPicture, "logoPicture");
            this.logoPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.logoPicture.ErrorImage = global::FOG.Project.Properties.Resources.FOG_LOGO;
            this.logoPicture.Image = global::FOG.Project.Properties.Resources.STANDARDLOGO;
            this.logoPicture.InitialImage = global::FOG.Project.Properties.Resources.FOG_LOGO;
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // userNameControl
            // 
            resources.ApplyResources(this.userNameControl, "userNameControl");
            this.userNameControl.Name = "userNameControl";
            // 
            // openProjectControl
            // 
            resources.ApplyResources(this.openProjectControl, "openProjectControl");
            this.openProjectControl.Name = "openProjectControl";
            // 
            // EvdaniaLogonDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.openProjectControl);
            this.Controls.Add(this.userNameControl);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.logoPicture);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "EvdaniaLogonDialog";
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
