namespace FOG.Project.DorneTia
{
    partial class FOGHystemExtranCreateNetworkPipeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbPipeType;
        private System.Windows.Forms.CheckBox chcLevels;
        private System.Windows.Forms.GroupBox grpLevels;
        private System.Windows.Forms.Button bttCancel;
        private System.Windows.Forms.Button bttCreate;
        private Common.FogNumericControl nmLength;
        private Common.FogNumericControl nmStartLevel;
        private Common.FogNumericControl nmEndLevel;
        private Common.FogNumericControl nmSlope;
        private System.Windows.Forms.Label lbllength;
        private System.Windows.Forms.Label lblEndLevel;
        private System.Windows.Forms.Label lblStartLevel;
        private System.Windows.Forms.Label lblSlope;
        private System.Windows.Forms.CheckBox chbSlope;
        private System.Windows.Forms.CheckBox chbEndLevel;
        private System.Windows.Forms.CheckBox chbStartLevel;
        private System.Windows.Forms.Button btnHelp;
        private Common.FogNumericControl numDiameter;
        private System.Windows.Forms.Label lbDiameter;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGHystemExtranCreateNetworkPipeDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPipeType = new System.Windows.Forms.ComboBox();
            this.chcLevels = new System.Windows.Forms.CheckBox();
            this.grpLevels = new System.Windows.Forms.GroupBox();
            this.chbSlope = new System.Windows.Forms.CheckBox();
            this.chbEndLevel = new System.Windows.Forms.CheckBox();
            this.chbStartLevel = new System.Windows.Forms.CheckBox();
            this.nmLength = new FOG.Common.FogNumericControl(this.components);
            this.nmStartLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmEndLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmSlope = new FOG.Common.FogNumericControl(this.components);
            this.lbllength = new System.Windows.Forms.Label();
            this.lblEndLevel = new System.Windows.Forms.Label();
            this.lblStartLevel = new System.Windows.Forms.Label();
            this.lblSlope = new System.Windows.Forms.Label();
            this.bttCancel = new System.Windows.Forms.Button();
            this.bttCreate = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.numDiameter = new FOG.Common.FogNumericControl(this.components);
            this.lbDiameter = new System.Windows.Forms.Label();
            this.grpLevels.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbPipeType
            // 
            resources.ApplyResources(this.cmbPipeType, "cmbPipeType");
            this.cmbPipeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPipeType.FormattingEnabled = true;
            this.cmbPipeType.Items.AddRange(new object[] {
            resources.GetString("cmbPipeType.Items"),
            resources.GetString("cmbPipeType.Items1"),
            resources.GetString("cmbPipeType.Items2")});
            this.cmbPipeType.Name = "cmbPipeType";
            // 
            // chcLevels
            // 
            resources.ApplyResources(this.chcLevels, "chcLevels");
            this.chcLevels.Name = "chcLevels";
            this.chcLevels.UseVisualStyleBackColor = true;
            this.chcLevels.CheckedChanged += new System.EventHandler(this.chcLevels_CheckedChanged);
            // 
            // grpLevels
            // 
            resources.ApplyResources(this.grpLevels, "grpLevels");
            this.grpLevels.Controls.Add(this.chbSlope);
            this.grpLevels.Controls.Add(this.chbEndLevel);
            this.grpLevels.Controls.Add(this.chbStartLevel);
            this.grpLevels.Controls.Add(this.nmLength);
            this.grpLevels.Controls.Add(this.nmStartLevel);
            this.grpLevels.Controls.Add(this.nmEndLevel);
            this.grpLevels.Controls.Add(this.nmSlope);
            this.grpLevels.Controls.Add(this.lbllength);
            this.grpLevels.Controls.Add(this.lblEndLevel);
            this.grpLevels.Controls.Add(this.lblStartLevel);
            this.grpLevels.Controls.Add(this.lblSlope);
            this.grpLevels.Name = "grpLevels";
            this.grpLevels.TabStop = false;
            // 
            // chbSlope
            // 
            resources.ApplyResources(this.chbSlope, "chbSlope");
            this.chbSlope.Name = "chbSlope";
            this.chbSlope.UseVisualStyleBackColor = true;
            this.chbSlope.CheckedChanged += new System.EventHandler(this.chbSlope_CheckedChanged);
            // 
            // chbEndLevel
            // 
            resources.ApplyResources(this.chbEndLevel, "chbEndLevel");
            this.chbEndLevel.Checked = true;
            this.chbEndLevel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbEndLevel.Name = "chbEndLevel";
            this.chbEndLevel.UseVisualStyleBackColor = true;
            this.chbEndLevel.CheckedChanged += new System.EventHandler(this.chbEndLevel_CheckedChanged);
            // 
            // chbStartLevel
            // 
            resources.ApplyResources(this.chbStartLevel, "chbStartLevel");
            this.chbStartLevel.Checked = true;
            this.chbStartLevel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbStartLevel.Name = "chbStartLevel";
            this.chbStartLevel.UseVisualStyleBackColor = true;
            this.chbStartLevel.CheckedChanged += new System.EventHandler(this.chbStartLevel_CheckedChanged);
            // 
            // nmLength
            // 
            resources.ApplyResources(this.nmLength, "nmLength");
            this.nmLength.Max = 1.7976931348623157E+308;
            this.nmLength.Min = -1.7976931348623157E+308;
            this.nmLength.Name = "nmLength";
            this.nmLength.Precision = -1;
            this.nmLength.ReadOnly = true;
            this.nmLength.Value = null;
            // 
            // nmStartLevel
            // 
            resources.ApplyResources(this.nmStartLevel, "nmStartLevel");
            this.nmStartLevel.Max = 1.7976931348623157E+308;
            this.nmStartLevel.Min = -1.7976931348623157E+308;
            this.nmStartLevel.Name = "nmStartLevel";
            this.nmStartLevel.Precision = -1;
            this.nmStartLevel.Value = null;
            this.nmStartLevel.TextChanged += new System.EventHandler(this.nmStartLevel_TextChanged);
            // 
            // nmEndLevel
            // 
            resources.ApplyResources(this.nmEndLevel, "nmEndLevel");
            this.nmEndLevel.Max = 1.7976931348623157E+308;
            this.nmEndLevel.Min = -1.7976931348623157E+308;
            this.nmEndLevel.Name = "nmEndLevel";
            this.nmEndLevel.Precision = -1;
            this.nmEndLevel.Value = null;
            this.nmEndLevel.TextChanged += new System.EventHandler(this.nmEndLevel_TextChanged);
            // 
            // nmSlope
            // 
            resources.ApplyResources(this.nmSlope, "nmSlope");
            this.nmSlope.Max = 1.7976931348623157E+308;
            this.nmSlope.Min = -1.7976931348623157E+308;
            this.nmSlope.Name = "nmSlope";
            this.nmSlope.Precision = -1;
            this.nmSlope.ReadOnly = true;
            this.nmSlope.Value = null;
            this.nmSlope.TextChanged += new System.EventHandler(this.nmSlope_TextChanged);
            // 
            // lbllength
            // 
            resources.ApplyResources(this.lbllength, "lbllength");
            this.lbllength.Name = "lbllength";
            // 
            // lblEndLevel
            // 
            resources.ApplyResources(this.lblEndLevel, "lblEndLevel");
            this.lblEndLevel.Name = "lblEndLevel";
            // 
            // lblStartLevel
            // 
            resources.ApplyResources(this.lblStartLevel, "lblStartLevel");
            this.lblStartLevel.Name = "lblStartLevel";
            // 
            // lblSlope
            // 
            resources.ApplyResources(this.lblSlope, "lblSlope");
            this.lblSlope.Name = "lblSlope";
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new System.EventHandler(this.bttCancel_Click);
            // 
            // bttCreate
            // 
            resources.ApplyResources(this.bttCreate, "bttCreate");
            this.bttCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bttCreate.Name = "bttCreate";
            this.bttCreate.UseVisualStyleBackColor = true;
            this.bttCreate.Click += new System.EventHandler(this.bttCreate_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // numDiameter
            // 
            resources.ApplyResources(this.numDiameter, "numDiameter");
            this.numDiameter.Max = 1.7976931348623157E+308;
            this.numDiameter.Min = -1.7976931348623157E+308;
            this.numDiameter.Name = "numDiameter";
            this.numDiameter.Precision = 0;
            this.numDiameter.Value = null;
            // 
            // lbDiameter
            // 
            resources.ApplyResources(this.lbDiameter, "lbDiameter");
            this.lbDiameter.Name = "lbDiameter";
            // 
            // FOGHystemExtranCreateNetworkPipeDialog
            // 
            this.AcceptButton = this.bttCreate;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.bttCancel;
            this.Controls.Add(this.lbDiameter);
            this.Controls.Add(this.numDiameter);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbPipeType);
            this.Controls.Add(this.chcLevels);
            this.Controls.Add(this.grpLevels);
            this.Controls.Add(this.bttCancel);
            this.Controls.Add(this.bttCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FOGHystemExtranCreateNetworkPipeDialog";
            this.Load += new System.EventHandler(this.FOGHystemExtranCreateNetworkPipeDialog_Load);
            this.grpLevels.ResumeLayout(false);
            this.grpLevels.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
