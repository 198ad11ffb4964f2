#if !IS_LEGACY_2012
#pragma warning disable 1591

namespace FOG.Project
{
    partial class CopyProjectDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyProjectDialog));
            this.projectGroupBox = new System.Windows.Forms.GroupBox();
            this.projectFullpathLabel = new System.Windows.Forms.Label();
            this.projectFullPathTextBox = new System.Windows.Forms.TextBox();
            this.projectSelectPathButton = new System.Windows.Forms.Button();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionMultiEditBox = new System.Windows.Forms.TextBox();
            this.modelNameLabel = new System.Windows.Forms.Label();
            this.modelNameEditBox = new System.Windows.Forms.TextBox();
            this.modelCatalogueAddButton = new System.Windows.Forms.Button();
            this.modelCatalogueComboBox = new System.Windows.Forms.ComboBox();
            this.modelCatalogueLabel = new System.Windows.Forms.Label();
            this.cityComboBox = new System.Windows.Forms.ComboBox();
            this.cityLabel = new System.Windows.Forms.Label();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.workspaceGroupBox = new System.Windows.Forms.GroupBox();
            this.useWorkspaceCheckBox = new System.Windows.Forms.CheckBox();
            this.optionGroupBox = new System.Windows.Forms.GroupBox();
            this.includeCatchmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.includeConnectionPointCheckBox = new System.Windows.Forms.CheckBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.projectGroupBox.SuspendLayout();
            this.mainGroupBox.SuspendLayout();
            this.workspaceGroupBox.SuspendLayout();
            this.optionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // projectGroupBox
            // 
            resources.ApplyResources(this.projectGroupBox, "projectGroupBox");
            this.projectGroupBox.Controls.Add(this.projectFullpathLabel);
            this.projectGroupBox.Controls.Add(this.projectFullPathTextBox);
            this.projectGroupBox.Controls.Add(this.projectSelectPathButton);
            this.projectGroupBox.Controls.Add(this.descriptionLabel);
            this.projectGroupBox.Controls.Add(this.descriptionMultiEditBox);
            this.projectGroupBox.Controls.Add(this.modelNameLabel);
            this.projectGroupBox.Controls.Add(this.modelNameEditBox);
            this.projectGroupBox.Name = "projectGroupBox";
            this.projectGroupBox.TabStop = false;
            // 
            // projectFullpathLabel
            // 
            resources.ApplyResources(this.projectFullpathLabel, "projectFullpathLabel");
            this.projectFullpathLabel.Name = "projectFullpathLabel";
            // 
            // projectFullPathTextBox
            // 
            resources.ApplyResources(this.projectFullPathTextBox, "projectFullPathTextBox");
            this.projectFullPathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.projectFullPathTextBox.Name = "projectFullPathTextBox";
            this.projectFullPathTextBox.ReadOnly = true;
            // 
            // projectSelectPathButton
            // 
            resources.ApplyResources(this.projectSelectPathButton, "projectSelectPathButton");
            this.projectSelectPathButton.Name = "projectSelectPathButton";
            this.projectSelectPathButton.UseCompatibleTextRendering = true;
            this.projectSelectPathButton.UseVisualStyleBackColor = true;
            this.projectSelectPathButton.Click += new System.EventHandler(this.projectSelectPathButton_Click);
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // descriptionMultiEditBox
            // 
            this.descriptionMultiEditBox.AcceptsReturn = true;
            resources.ApplyResources(this.descriptionMultiEditBox, "descriptionMultiEditBox");
            this.descriptionMultiEditBox.Name = "descriptionMultiEditBox";
            // 
            // modelNameLabel
            // 
            resources.ApplyResources(this.modelNameLabel, "modelNameLabel");
            this.modelNameLabel.Name = "modelNameLabel";
            // 
            // modelNameEditBox
            // 
            resources.ApplyResources(this.modelNameEditBox, "modelNameEditBox");
            this.modelNameEditBox.Name = "modelNameEditBox";
            this.modelNameEditBox.TextChanged += new System.EventHandler(this.modelNameEditBox_TextChanged);
            // 
            // modelCatalogueAddButton
            // 
            resources.ApplyResources(this.modelCatalogueAddButton, "modelCatalogueAddButton");
            this.modelCatalogueAddButton.Name = "modelCatalogueAddButton";
            this.modelCatalogueAddButton.UseCompatibleTextRendering = true;
            this.modelCatalogueAddButton.UseVisualStyleBackColor = true;
            this.modelCatalogueAddButton.EnabledChanged += new System.EventHandler(this.modelCatalogueAddButton_EnabledChanged);
            this.modelCatalogueAddButton.Click += new System.EventHandler(this.modelCatalogueAddButton_Click);
            // 
            // modelCatalogueComboBox
            // 
            resources.ApplyResources(this.modelCatalogueComboBox, "modelCatalogueComboBox");
            this.modelCatalogueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modelCatalogueComboBox.FormattingEnabled = true;
            this.modelCatalogueComboBox.Name = "modelCatalogueComboBox";
            this.modelCatalogueComboBox.SelectedIndexChanged += new System.EventHandler(this.modelCatalogueComboBox_SelectedIndexChanged);
            // 
            // modelCatalogueLabel
            // 
            resources.ApplyResources(this.modelCatalogueLabel, "modelCatalogueLabel");
            this.modelCatalogueLabel.Name = "modelCatalogueLabel";
            // 
            // cityComboBox
            // 
            resources.ApplyResources(this.cityComboBox, "cityComboBox");
            this.cityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cityComboBox.FormattingEnabled = true;
            this.cityComboBox.Name = "cityComboBox";
            this.cityComboBox.SelectedIndexChanged += new System.EventHandler(this.cityComboBox_SelectedIndexChanged);
            // 
            // cityLabel
            // 
            resources.ApplyResources(this.cityLabel, "cityLabel");
            this.cityLabel.Name = "cityLabel";
            // 
            // mainGroupBox
            // 
            resources.ApplyResources(this.mainGroupBox, "mainGroupBox");
            this.mainGroupBox.Controls.Add(this.workspaceGroupBox);
            this.mainGroupBox.Controls.Add(this.optionGroupBox);
            this.mainGroupBox.Controls.Add(this.projectGroupBox);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.TabStop = false;
            // 
            // workspaceGroupBox
            // 
            resources.ApplyResources(this.workspaceGroupBox, "workspaceGroupBox");
            this.workspaceGroupBox.Controls.Add(this.cityLabel);
            this.workspaceGroupBox.Controls.Add(this.useWorkspaceCheckBox);
            this.workspaceGroupBox.Controls.Add(this.modelCatalogueAddButton);
            this.workspaceGroupBox.Controls.Add(this.cityComboBox);
            this.workspaceGroupBox.Controls.Add(this.modelCatalogueComboBox);
            this.workspaceGroupBox.Controls.Add(this.modelCatalogueLabel);
            this.workspaceGroupBox.Name = "workspaceGroupBox";
            this.workspaceGroupBox.TabStop = false;
            // 
            // useWorkspaceCheckBox
            // 
            resources.ApplyResources(this.useWorkspaceCheckBox, "useWorkspaceCheckBox");
            this.useWorkspaceCheckBox.Name = "useWorkspaceCheckBox";
            this.useWorkspaceCheckBox.TabStop = false;
            this.useWorkspaceCheckBox.UseVisualStyleBackColor = true;
            // 
            // optionGroupBox
            // 
            resources.ApplyResources(this.optionGroupBox, "optionGroupBox");
            this.optionGroupBox.Controls.Add(this.includeCatchmentsCheckBox);
            this.optionGroupBox.Controls.Add(this.includeConnectionPointCheckBox);
            this.optionGroupBox.Name = "optionGroupBox";
            this.optionGroupBox.TabStop = false;
            // 
            // includeCatchmentsCheckBox
            // 
            resources.ApplyResources(this.includeCatchmentsCheckBox, "includeCatchmentsCheckBox");
            this.includeCatchmentsCheckBox.Name = "includeCatchmentsCheckBox";
            this.includeCatchmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // includeConnectionPointCheckBox
            // 
            resources.ApplyResources(this.includeConnectionPointCheckBox, "includeConnectionPointCheckBox");
            this.includeConnectionPointCheckBox.Name = "includeConnectionPointCheckBox";
            this.includeConnectionPointCheckBox.UseVisualStyleBackColor = true;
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
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // CopyProjectDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.mainGroupBox);
            this.DoubleBuffered = true;
            this.Name = "CopyProjectDialog";
            this.projectGroupBox.ResumeLayout(false);
            this.projectGroupBox.PerformLayout();
            this.mainGroupBox.ResumeLayout(false);
            this.workspaceGroupBox.ResumeLayout(false);
            this.workspaceGroupBox.PerformLayout();
            this.optionGroupBox.ResumeLayout(false);
            this.optionGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox projectGroupBox;
        private System.Windows.Forms.Label projectFullpathLabel;
        private System.Windows.Forms.TextBox projectFullPathTextBox;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.TextBox descriptionMultiEditBox;
        private System.Windows.Forms.ComboBox modelCatalogueComboBox;
        private System.Windows.Forms.Label modelNameLabel;
        private System.Windows.Forms.Label modelCatalogueLabel;
        private System.Windows.Forms.TextBox modelNameEditBox;
        private System.Windows.Forms.ComboBox cityComboBox;
        private System.Windows.Forms.Label cityLabel;
        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.Button modelCatalogueAddButton;
        private System.Windows.Forms.Button projectSelectPathButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox useWorkspaceCheckBox;
        private System.Windows.Forms.GroupBox optionGroupBox;
        private System.Windows.Forms.CheckBox includeCatchmentsCheckBox;
        private System.Windows.Forms.CheckBox includeConnectionPointCheckBox;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox workspaceGroupBox;
    }
}

#pragma warning restore 1591
#endif
