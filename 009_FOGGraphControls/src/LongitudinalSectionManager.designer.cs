namespace FOG.GraphControls
{
    partial class LongitudinalSectionManager
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Ð”Ð»Ñ Designer
        /// <summary> 
        /// ï¿½Ð»ï¿½Ñ ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½Ð½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ Designer 
        /// ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ Designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox grbCommon;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongitudinalSectionManager));
            this.chkReferenceHeight = new System.Windows.Forms.CheckBox();
            this.txtReferenceHeight = new FOG.Common.FogNumericControl(this.components);
            this.btnSetDefaultSectionPosition = new System.Windows.Forms.Button();
            this.lblSectionStartX = new System.Windows.Forms.Label();
            this.numSectionStart = new FOG.Common.FogNumericControl(this.components);
            this.btnRenameSection = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnDeleteSection = new System.Windows.Forms.Button();
            this.btnAddSection = new System.Windows.Forms.Button();
            this.lblSectionName = new System.Windows.Forms.Label();
            this.cmbLongitudinalSections = new System.Windows.Forms.ComboBox();
            this.grbBackgroundSection = new System.Windows.Forms.GroupBox();
            this.lblBackgroundSectionBaseZ = new System.Windows.Forms.Label();
            this.numBackSectionBase = new FOG.Common.FogNumericControl(this.components);
            this.lblBackgroundSectionStartX = new System.Windows.Forms.Label();
            this.numBackSectionStart = new FOG.Common.FogNumericControl(this.components);
            this.btnSetDefaultBackgroundSectionPosition = new System.Windows.Forms.Button();
            this.lblBackgroundSectionName = new System.Windows.Forms.Label();
            this.cmbLongitudinalBackSections = new System.Windows.Forms.ComboBox();
            this.grbSectionContent = new System.Windows.Forms.GroupBox();
            this.btnLoadSelection = new System.Windows.Forms.Button();
            this.btnDeleteAfter = new System.Windows.Forms.Button();
            this.btnDeleteBefore = new System.Windows.Forms.Button();
            this.ltbSectionContent = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnLoadToProfile = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            grbCommon = new System.Windows.Forms.GroupBox();
            grbCommon.SuspendLayout();
            this.grbBackgroundSection.SuspendLayout();
            this.grbSectionContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkReferenceHeight
            // 
            resources.ApplyResources(this.chkReferenceHeight, "chkReferenceHeight");
            this.chkReferenceHeight.Name = "chkReferenceHeight";
            this.chkReferenceHeight.UseVisualStyleBackColor = true;
            this.chkReferenceHeight.CheckedChanged += new System.EventHandler(this.chkReferenceHeight_CheckedChanged);
            // 
            // txtReferenceHeight
            // 
            resources.ApplyResources(this.txtReferenceHeight, "txtReferenceHeight");
            this.txtReferenceHeight.Max = double.MaxValue;
            this.txtReferenceHeight.Min = double.MinValue;
            this.txtReferenceHeight.Name = "txtReferenceHeight";
            this.txtReferenceHeight.Value = 0;
            this.txtReferenceHeight.Leave += new System.EventHandler(this.txtReferenceHeight_Leave);
            // 
            // btnSetDefaultSectionPosition
            // 
            resources.ApplyResources(this.btnSetDefaultSectionPosition, "btnSetDefaultSectionPosition");
            this.btnSetDefaultSectionPosition.Name = "btnSetDefaultSectionPosition";
            this.btnSetDefaultSectionPosition.UseVisualStyleBackColor = true;
            this.btnSetDefaultSectionPosition.Click += new System.EventHandler(this.btnSetDefaultSectionPosition_Click);
            // 
            // lblSectionStartX
            // 
            resources.ApplyResources(this.lblSectionStartX, "lblSectionStartX");
            this.lblSectionStartX.Name = "lblSectionStartX";
            // 
            // numSectionStart
            // 
            resources.ApplyResources(this.numSectionStart, "numSectionStart");
            this.numSectionStart.Max = double.MaxValue;
            this.numSectionStart.Min = double.MinValue;
            this.numSectionStart.Name = "numSectionStart";
            this.numSectionStart.Value = 0;
            this.numSectionStart.Leave += new System.EventHandler(this.numSectionStart_Leave);
            // 
            // btnRenameSection
            // 
            resources.ApplyResources(this.btnRenameSection, "btnRenameSection");
            this.btnRenameSection.BackColor = System.Drawing.SystemColors.Control;
            this.btnRenameSection.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRenameSection.FlatAppearance.BorderSize = 0;
            this.btnRenameSection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRenameSection.ImageList = this.imageList;
            this.btnRenameSection.Name = "btnRenameSection";
            this.toolTip.SetToolTip(this.btnRenameSection, resources.GetString("btnRenameSection.ToolTip"));
            this.btnRenameSection.UseVisualStyleBackColor = true;
            this.btnRenameSection.Click += new System.EventHandler(this.btnRenameSection_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "rename.bmp");
            this.imageList.Images.SetKeyName(5, "select.bmp");
            this.imageList.Images.SetKeyName(6, "unselect.bmp");
            // 
            // btnDeleteSection
            // 
            resources.ApplyResources(this.btnDeleteSection, "btnDeleteSection");
            this.btnDeleteSection.BackColor = System.Drawing.SystemColors.Control;
            this.btnDeleteSection.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnDeleteSection.FlatAppearance.BorderSize = 0;
            this.btnDeleteSection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDeleteSection.ImageList = this.imageList;
            this.btnDeleteSection.Name = "btnDeleteSection";
            this.toolTip.SetToolTip(this.btnDeleteSection, resources.GetString("btnDeleteSection.ToolTip"));
            this.btnDeleteSection.UseVisualStyleBackColor = true;
            this.btnDeleteSection.Click += new System.EventHandler(this.btnDeleteSection_Click);
            // 
            // btnAddSection
            // 
            resources.ApplyResources(this.btnAddSection, "btnAddSection");
            this.btnAddSection.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddSection.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnAddSection.FlatAppearance.BorderSize = 0;
            this.btnAddSection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddSection.ImageList = this.imageList;
            this.btnAddSection.Name = "btnAddSection";
            this.toolTip.SetToolTip(this.btnAddSection, resources.GetString("btnAddSection.ToolTip"));
            this.btnAddSection.UseVisualStyleBackColor = true;
            this.btnAddSection.Click += new System.EventHandler(this.btnAddSection_Click);
            // 
            // lblSectionName
            // 
            resources.ApplyResources(this.lblSectionName, "lblSectionName");
            this.lblSectionName.Name = "lblSectionName";
            // 
            // cmbLongitudinalSections
            // 
            this.cmbLongitudinalSections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLongitudinalSections.FormattingEnabled = true;
            this.cmbLongitudinalSections.Items.AddRange(new object[] {
            resources.GetString("cmbLongitudinalSections.Items"),
            resources.GetString("cmbLongitudinalSections.Items1"),
            resources.GetString("cmbLongitudinalSections.Items2")});
            resources.ApplyResources(this.cmbLongitudinalSections, "cmbLongitudinalSections");
            this.cmbLongitudinalSections.Name = "cmbLongitudinalSections";
            this.cmbLongitudinalSections.Sorted = true;
            this.cmbLongitudinalSections.SelectedIndexChanged += new System.EventHandler(this.cmbLongitudinalSections_SelectedIndexChanged);
            // 
            // grbCommon
            // 
            resources.ApplyResources(grbCommon, "grbCommon");
            grbCommon.Controls.Add(this.chkReferenceHeight);
            grbCommon.Controls.Add(this.txtReferenceHeight);
            grbCommon.Controls.Add(this.btnSetDefaultSectionPosition);
            grbCommon.Controls.Add(this.lblSectionStartX);
            grbCommon.Controls.Add(this.numSectionStart);
            grbCommon.Controls.Add(this.btnRenameSection);
            grbCommon.Controls.Add(this.btnDeleteSection);
            grbCommon.Controls.Add(this.btnAddSection);
            grbCommon.Controls.Add(this.lblSectionName);
            grbCommon.Controls.Add(this.cmbLongitudinalSections);
            grbCommon.Name = "grbCommon";
            grbCommon.TabStop = false;
            // 
            // grbBackgroundSection
            // 
            resources.ApplyResources(this.grbBackgroundSection, "grbBackgroundSection");
            this.grbBackgroundSection.Controls.Add(this.lblBackgroundSectionBaseZ);
            this.grbBackgroundSection.Controls.Add(this.numBackSectionBase);
            this.grbBackgroundSection.Controls.Add(this.lblBackgroundSectionStartX);
            this.grbBackgroundSection.Controls.Add(this.numBackSectionStart);
            this.grbBackgroundSection.Controls.Add(this.btnSetDefaultBackgroundSectionPosition);
            this.grbBackgroundSection.Controls.Add(this.lblBackgroundSectionName);
            this.grbBackgroundSection.Controls.Add(this.cmbLongitudinalBackSections);
            this.grbBackgroundSection.Name = "grbBackgroundSection";
            this.grbBackgroundSection.TabStop = false;
            // 
            // lblBackgroundSectionBaseZ
            // 
            resources.ApplyResources(this.lblBackgroundSectionBaseZ, "lblBackgroundSectionBaseZ");
            this.lblBackgroundSectionBaseZ.Name = "lblBackgroundSectionBaseZ";
            // 
            // numBackSectionBase
            // 
            resources.ApplyResources(this.numBackSectionBase, "numBackSectionBase");
            this.numBackSectionBase.Max = double.MaxValue;
            this.numBackSectionBase.Min = double.MinValue;
            this.numBackSectionBase.Name = "numBackSectionBase";
            this.numBackSectionBase.Value = 0;
            this.numBackSectionBase.Leave += new System.EventHandler(this.numBackSectionBase_Leave);
            // 
            // lblBackgroundSectionStartX
            // 
            resources.ApplyResources(this.lblBackgroundSectionStartX, "lblBackgroundSectionStartX");
            this.lblBackgroundSectionStartX.Name = "lblBackgroundSectionStartX";
            // 
            // numBackSectionStart
            // 
            resources.ApplyResources(this.numBackSectionStart, "numBackSectionStart");
            this.numBackSectionStart.Max = double.MaxValue;
            this.numBackSectionStart.Min = double.MinValue;
            this.numBackSectionStart.Name = "numBackSectionStart";
            this.numBackSectionStart.Value = 0;
            this.numBackSectionStart.Leave += new System.EventHandler(this.numBackSectionStart_Leave);
            // 
            // btnSetDefaultBackgroundSectionPosition
            // 
            resources.ApplyResources(this.btnSetDefaultBackgroundSectionPosition, "btnSetDefaultBackgroundSectionPosition");
            this.btnSetDefaultBackgroundSectionPosition.Name = "btnSetDefaultBackgroundSectionPosition";
            this.btnSetDefaultBackgroundSectionPosition.UseVisualStyleBackColor = true;
            this.btnSetDefaultBackgroundSectionPosition.Click += new System.EventHandler(this.btnSetDefaultBackgroundSectionPosition_Click);
            // 
            // lblBackgroundSectionName
            // 
            resources.ApplyResources(this.lblBackgroundSectionName, "lblBackgroundSectionName");
            this.lblBackgroundSectionName.Name = "lblBackgroundSectionName";
            // 
            // cmbLongitudinalBackSections
            // 
            this.cmbLongitudinalBackSections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLongitudinalBackSections.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLongitudinalBackSections, "cmbLongitudinalBackSections");
            this.cmbLongitudinalBackSections.Name = "cmbLongitudinalBackSections";
            this.cmbLongitudinalBackSections.Sorted = true;
            this.cmbLongitudinalBackSections.SelectedIndexChanged += new System.EventHandler(this.cmbLongitudinalBackSections_SelectedIndexChanged);
            // 
            // grbSectionContent
            // 
            resources.ApplyResources(this.grbSectionContent, "grbSectionContent");
            this.grbSectionContent.Controls.Add(this.btnLoadSelection);
            this.grbSectionContent.Controls.Add(this.btnDeleteAfter);
            this.grbSectionContent.Controls.Add(this.btnDeleteBefore);
            this.grbSectionContent.Controls.Add(this.ltbSectionContent);
            this.grbSectionContent.Name = "grbSectionContent";
            this.grbSectionContent.TabStop = false;
            // 
            // btnLoadSelection
            // 
            resources.ApplyResources(this.btnLoadSelection, "btnLoadSelection");
            this.btnLoadSelection.Name = "btnLoadSelection";
            this.toolTip.SetToolTip(this.btnLoadSelection, resources.GetString("btnLoadSelection.ToolTip"));
            this.btnLoadSelection.UseVisualStyleBackColor = true;
            this.btnLoadSelection.Click += new System.EventHandler(this.btnLoadSelection_Click);
            // 
            // btnDeleteAfter
            // 
            resources.ApplyResources(this.btnDeleteAfter, "btnDeleteAfter");
            this.btnDeleteAfter.Name = "btnDeleteAfter";
            this.toolTip.SetToolTip(this.btnDeleteAfter, resources.GetString("btnDeleteAfter.ToolTip"));
            this.btnDeleteAfter.UseVisualStyleBackColor = true;
            this.btnDeleteAfter.Click += new System.EventHandler(this.btnDeleteAfter_Click);
            // 
            // btnDeleteBefore
            // 
            resources.ApplyResources(this.btnDeleteBefore, "btnDeleteBefore");
            this.btnDeleteBefore.Name = "btnDeleteBefore";
            this.toolTip.SetToolTip(this.btnDeleteBefore, resources.GetString("btnDeleteBefore.ToolTip"));
            this.btnDeleteBefore.UseVisualStyleBackColor = true;
            this.btnDeleteBefore.Click += new System.EventHandler(this.btnDeleteBefore_Click);
            // 
            // ltbSectionContent
            // 
            this.ltbSectionContent.FormattingEnabled = true;
            resources.ApplyResources(this.ltbSectionContent, "ltbSectionContent");
            this.ltbSectionContent.Name = "ltbSectionContent";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnLoadToProfile
            // 
            resources.ApplyResources(this.btnLoadToProfile, "btnLoadToProfile");
            this.btnLoadToProfile.Name = "btnLoadToProfile";
            this.btnLoadToProfile.UseVisualStyleBackColor = true;
            this.btnLoadToProfile.Click += new System.EventHandler(this.btnLoadToProfile_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(grbCommon);
            this.Controls.Add(this.btnLoadToProfile);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbSectionContent);
            this.Controls.Add(this.grbBackgroundSection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LongitudinalSectionManager";
            grbCommon.ResumeLayout(false);
            grbCommon.PerformLayout();
            this.grbBackgroundSection.ResumeLayout(false);
            this.grbBackgroundSection.PerformLayout();
            this.grbSectionContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox grbBackgroundSection;
        private System.Windows.Forms.Label lblBackgroundSectionName;
        private System.Windows.Forms.ComboBox cmbLongitudinalBackSections;
        private System.Windows.Forms.GroupBox grbSectionContent;
        private System.Windows.Forms.ListBox ltbSectionContent;
        private System.Windows.Forms.Button btnDeleteAfter;
        private System.Windows.Forms.Button btnDeleteBefore;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnLoadToProfile;
        private System.Windows.Forms.Button btnSetDefaultSectionPosition;
        private System.Windows.Forms.Label lblSectionStartX;
        private FOG.Common.FogNumericControl numSectionStart;
        private System.Windows.Forms.Button btnRenameSection;
        private System.Windows.Forms.Button btnDeleteSection;
        private System.Windows.Forms.Button btnAddSection;
        private System.Windows.Forms.Label lblSectionName;
        private System.Windows.Forms.ComboBox cmbLongitudinalSections;
        private System.Windows.Forms.Label lblBackgroundSectionBaseZ;
        private FOG.Common.FogNumericControl numBackSectionBase;
        private System.Windows.Forms.Label lblBackgroundSectionStartX;
        private FOG.Common.FogNumericControl numBackSectionStart;
        private System.Windows.Forms.Button btnSetDefaultBackgroundSectionPosition;
        private System.Windows.Forms.Button btnLoadSelection;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ImageList imageList;
        private FOG.Common.FogNumericControl txtReferenceHeight;
        private System.Windows.Forms.CheckBox chkReferenceHeight;
    }
}
