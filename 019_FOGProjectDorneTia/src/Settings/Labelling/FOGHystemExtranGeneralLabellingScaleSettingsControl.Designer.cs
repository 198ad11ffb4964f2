namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>UserControl for Reference scale setting</summary>
    sealed partial class FOGHystemExtranGeneralLabellingScaleSettingsControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGHystemExtranGeneralLabellingScaleSettingsControl));
            this.numReferenceScale = new FOG.Common.FogNumericControl(this.components);
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.lblReferenceScale = new System.Windows.Forms.Label();
            this.grbScaleRange = new System.Windows.Forms.GroupBox();
            this.lblScaleRangeDescription = new System.Windows.Forms.Label();
            this.numMaximumScale = new FOG.Common.FogNumericControl(this.components);
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.numMinimumScale = new FOG.Common.FogNumericControl(this.components);
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.lblMaximumScale = new System.Windows.Forms.Label();
            this.lblInBeyond = new System.Windows.Forms.Label();
            this.lblMinimumScale = new System.Windows.Forms.Label();
            this.rbnUseCustomScaleRange = new System.Windows.Forms.RadioButton();
            this.rbnUseScaleRangeFromFeatureLayer = new System.Windows.Forms.RadioButton();
            this.lblOutBeyond = new System.Windows.Forms.Label();
            this.grbScaleRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // numReferenceScale
            // 
            resources.ApplyResources(this.numReferenceScale, "numReferenceScale");
            this.numReferenceScale.Max = double.MaxValue;
            this.numReferenceScale.Min = double.MinValue;
            this.numReferenceScale.Name = "numReferenceScale";
            this.numReferenceScale.Value = null;
            this.numReferenceScale.Leave += new System.EventHandler(this.numReferenceScale_Leave);
            // 
            // textBox4
            // 
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            // 
            // lblReferenceScale
            // 
            resources.ApplyResources(this.lblReferenceScale, "lblReferenceScale");
            this.lblReferenceScale.Name = "lblReferenceScale";
            // 
            // grbScaleRange
            // 
            this.grbScaleRange.Controls.Add(this.lblScaleRangeDescription);
            this.grbScaleRange.Controls.Add(this.numMaximumScale);
            this.grbScaleRange.Controls.Add(this.textBox6);
            this.grbScaleRange.Controls.Add(this.numMinimumScale);
            this.grbScaleRange.Controls.Add(this.textBox5);
            this.grbScaleRange.Controls.Add(this.lblMaximumScale);
            this.grbScaleRange.Controls.Add(this.lblInBeyond);
            this.grbScaleRange.Controls.Add(this.lblMinimumScale);
            this.grbScaleRange.Controls.Add(this.rbnUseCustomScaleRange);
            this.grbScaleRange.Controls.Add(this.rbnUseScaleRangeFromFeatureLayer);
            this.grbScaleRange.Controls.Add(this.lblOutBeyond);
            resources.ApplyResources(this.grbScaleRange, "grbScaleRange");
            this.grbScaleRange.Name = "grbScaleRange";
            this.grbScaleRange.TabStop = false;
            // 
            // lblScaleRangeDescription
            // 
            resources.ApplyResources(this.lblScaleRangeDescription, "lblScaleRangeDescription");
            this.lblScaleRangeDescription.Name = "lblScaleRangeDescription";
            // 
            // numMaximumScale
            // 
            resources.ApplyResources(this.numMaximumScale, "numMaximumScale");
            this.numMaximumScale.Max = double.MaxValue;
            this.numMaximumScale.Min = double.MinValue;
            this.numMaximumScale.Name = "numMaximumScale";
            this.numMaximumScale.Value = null;
            this.numMaximumScale.Leave += new System.EventHandler(this.numMaximumScale_Leave);
            // 
            // textBox6
            // 
            resources.ApplyResources(this.textBox6, "textBox6");
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            // 
            // numMinimumScale
            // 
            resources.ApplyResources(this.numMinimumScale, "numMinimumScale");
            this.numMinimumScale.Max = double.MaxValue;
            this.numMinimumScale.Min = double.MinValue;
            this.numMinimumScale.Name = "numMinimumScale";
            this.numMinimumScale.Value = null;
            this.numMinimumScale.Leave += new System.EventHandler(this.numMinimumScale_Leave);
            // 
            // textBox5
            // 
            resources.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            // 
            // lblMaximumScale
            // 
            resources.ApplyResources(this.lblMaximumScale, "lblMaximumScale");
            this.lblMaximumScale.Name = "lblMaximumScale";
            // 
            // lblInBeyond
            // 
            resources.ApplyResources(this.lblInBeyond, "lblInBeyond");
            this.lblInBeyond.Name = "lblInBeyond";
            // 
            // lblMinimumScale
            // 
            resources.ApplyResources(this.lblMinimumScale, "lblMinimumScale");
            this.lblMinimumScale.Name = "lblMinimumScale";
            // 
            // rbnUseCustomScaleRange
            // 
            resources.ApplyResources(this.rbnUseCustomScaleRange, "rbnUseCustomScaleRange");
            this.rbnUseCustomScaleRange.Name = "rbnUseCustomScaleRange";
            this.rbnUseCustomScaleRange.UseVisualStyleBackColor = true;
            this.rbnUseCustomScaleRange.CheckedChanged += new System.EventHandler(this.ScaleRangeOption_CheckedChanged);
            // 
            // rbnUseScaleRangeFromFeatureLayer
            // 
            resources.ApplyResources(this.rbnUseScaleRangeFromFeatureLayer, "rbnUseScaleRangeFromFeatureLayer");
            this.rbnUseScaleRangeFromFeatureLayer.Checked = true;
            this.rbnUseScaleRangeFromFeatureLayer.Name = "rbnUseScaleRangeFromFeatureLayer";
            this.rbnUseScaleRangeFromFeatureLayer.TabStop = true;
            this.rbnUseScaleRangeFromFeatureLayer.UseVisualStyleBackColor = true;
            this.rbnUseScaleRangeFromFeatureLayer.CheckedChanged += new System.EventHandler(this.ScaleRangeOption_CheckedChanged);
            // 
            // lblOutBeyond
            // 
            resources.ApplyResources(this.lblOutBeyond, "lblOutBeyond");
            this.lblOutBeyond.Name = "lblOutBeyond";
            // 
            // FOGHystemExtranGeneralLabellingScaleSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.numReferenceScale);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.lblReferenceScale);
            this.Controls.Add(this.grbScaleRange);
            this.Name = "FOGHystemExtranGeneralLabellingScaleSettingsControl";
            resources.ApplyResources(this, "$this");
            this.grbScaleRange.ResumeLayout(false);
            this.grbScaleRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private FOG.Common.FogNumericControl numReferenceScale;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label lblReferenceScale;
        private System.Windows.Forms.GroupBox grbScaleRange;
        private FOG.Common.FogNumericControl numMaximumScale;
        private System.Windows.Forms.TextBox textBox6;
        private FOG.Common.FogNumericControl numMinimumScale;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label lblMaximumScale;
        private System.Windows.Forms.Label lblInBeyond;
        private System.Windows.Forms.Label lblMinimumScale;
        private System.Windows.Forms.RadioButton rbnUseCustomScaleRange;
        private System.Windows.Forms.RadioButton rbnUseScaleRangeFromFeatureLayer;
        private System.Windows.Forms.Label lblOutBeyond;
        private System.Windows.Forms.Label lblScaleRangeDescription;
    }
}
