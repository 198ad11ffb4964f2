namespace FOG.Project.Network
{
    partial class SnappingPipeToManholeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnappingPipeToManholeForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.rbStraightLine = new System.Windows.Forms.RadioButton();
            this.rbSnappingEnds = new System.Windows.Forms.RadioButton();
            this.chbSelectedPipes = new System.Windows.Forms.CheckBox();
            this.gBMode = new System.Windows.Forms.GroupBox();
            this.grbType = new System.Windows.Forms.GroupBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.nmDistance = new FOG.Common.FogNumericControl(this.components);
            this.lblDistance = new System.Windows.Forms.Label();
            this.rbSpatial = new System.Windows.Forms.RadioButton();
            this.rbLogical = new System.Windows.Forms.RadioButton();
            this.toolTipSnappingPipes = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.gBMode.SuspendLayout();
            this.grbType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.toolTipSnappingPipes.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.toolTipSnappingPipes.SetToolTip(this.btnOk, resources.GetString("btnOk.ToolTip"));
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // rbStraightLine
            // 
            resources.ApplyResources(this.rbStraightLine, "rbStraightLine");
            this.rbStraightLine.Name = "rbStraightLine";
            this.toolTipSnappingPipes.SetToolTip(this.rbStraightLine, resources.GetString("rbStraightLine.ToolTip"));
            this.rbStraightLine.UseVisualStyleBackColor = true;
            // 
            // rbSnappingEnds
            // 
            resources.ApplyResources(this.rbSnappingEnds, "rbSnappingEnds");
            this.rbSnappingEnds.Checked = true;
            this.rbSnappingEnds.Name = "rbSnappingEnds";
            this.rbSnappingEnds.TabStop = true;
            this.toolTipSnappingPipes.SetToolTip(this.rbSnappingEnds, resources.GetString("rbSnappingEnds.ToolTip"));
            this.rbSnappingEnds.UseVisualStyleBackColor = true;
            // 
            // chbSelectedPipes
            // 
            resources.ApplyResources(this.chbSelectedPipes, "chbSelectedPipes");
            this.chbSelectedPipes.Name = "chbSelectedPipes";
            this.toolTipSnappingPipes.SetToolTip(this.chbSelectedPipes, resources.GetString("chbSelectedPipes.ToolTip"));
            this.chbSelectedPipes.UseVisualStyleBackColor = true;
            // 
            // gBMode
            // 
            resources.ApplyResources(this.gBMode, "gBMode");
            this.gBMode.Controls.Add(this.rbSnappingEnds);
            this.gBMode.Controls.Add(this.rbStraightLine);
            this.gBMode.Name = "gBMode";
            this.gBMode.TabStop = false;
            this.toolTipSnappingPipes.SetToolTip(this.gBMode, resources.GetString("gBMode.ToolTip"));
            // 
            // grbType
            // 
            resources.ApplyResources(this.grbType, "grbType");
            this.grbType.Controls.Add(this.lblUnit);
            this.grbType.Controls.Add(this.nmDistance);
            this.grbType.Controls.Add(this.lblDistance);
            this.grbType.Controls.Add(this.rbSpatial);
            this.grbType.Controls.Add(this.rbLogical);
            this.grbType.Name = "grbType";
            this.grbType.TabStop = false;
            this.toolTipSnappingPipes.SetToolTip(this.grbType, resources.GetString("grbType.ToolTip"));
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            this.toolTipSnappingPipes.SetToolTip(this.lblUnit, resources.GetString("lblUnit.ToolTip"));
            // 
            // nmDistance
            // 
            resources.ApplyResources(this.nmDistance, "nmDistance");
            this.nmDistance.Max = double.MaxValue;
            this.nmDistance.Min = double.MinValue;
            this.nmDistance.Name = "nmDistance";
            this.toolTipSnappingPipes.SetToolTip(this.nmDistance, resources.GetString("nmDistance.ToolTip"));
            this.nmDistance.Value = null;
            // 
            // lblDistance
            // 
            resources.ApplyResources(this.lblDistance, "lblDistance");
            this.lblDistance.Name = "lblDistance";
            this.toolTipSnappingPipes.SetToolTip(this.lblDistance, resources.GetString("lblDistance.ToolTip"));
            // 
            // rbSpatial
            // 
            resources.ApplyResources(this.rbSpatial, "rbSpatial");
            this.rbSpatial.Name = "rbSpatial";
            this.toolTipSnappingPipes.SetToolTip(this.rbSpatial, resources.GetString("rbSpatial.ToolTip"));
            this.rbSpatial.UseVisualStyleBackColor = true;
            // 
            // rbLogical
            // 
            resources.ApplyResources(this.rbLogical, "rbLogical");
            this.rbLogical.Checked = true;
            this.rbLogical.Name = "rbLogical";
            this.rbLogical.TabStop = true;
            this.toolTipSnappingPipes.SetToolTip(this.rbLogical, resources.GetString("rbLogical.ToolTip"));
            this.rbLogical.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.toolTipSnappingPipes.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // SnappingPipeToManholeForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbType);
            this.Controls.Add(this.gBMode);
            this.Controls.Add(this.chbSelectedPipes);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SnappingPipeToManholeForm";
            this.toolTipSnappingPipes.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.gBMode.ResumeLayout(false);
            this.gBMode.PerformLayout();
            this.grbType.ResumeLayout(false);
            this.grbType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbStraightLine;
        private System.Windows.Forms.RadioButton rbSnappingEnds;
        private System.Windows.Forms.CheckBox chbSelectedPipes;
        private System.Windows.Forms.GroupBox gBMode;
        private System.Windows.Forms.GroupBox grbType;
        private FOG.Common.FogNumericControl nmDistance;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.RadioButton rbSpatial;
        private System.Windows.Forms.RadioButton rbLogical;
        private System.Windows.Forms.ToolTip toolTipSnappingPipes;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Button btnHelp;
    }
}
