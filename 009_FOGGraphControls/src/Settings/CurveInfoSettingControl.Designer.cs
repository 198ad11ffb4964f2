namespace FOG.GraphControls.Settings
{
    partial class CurveInfoSettingControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveInfoSettingControl));
            this.label21 = new System.Windows.Forms.Label();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.lineCurveSetting = new LineSettingButton();
            this.groupBoxSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // groupBoxSetting
            // 
            resources.ApplyResources(this.groupBoxSetting, "groupBoxSetting");
            this.groupBoxSetting.Controls.Add(this.lineCurveSetting);
            this.groupBoxSetting.Controls.Add(this.label21);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.TabStop = false;
            // 
            // lineCurveSetting
            // 
            resources.ApplyResources(this.lineCurveSetting, "lineCurveSetting");
            this.lineCurveSetting.Color = System.Drawing.Color.Transparent;
            this.lineCurveSetting.HelpFactory = null;
            this.lineCurveSetting.Name = "lineCurveSetting";
            this.lineCurveSetting.SampleBackColor = System.Drawing.Color.White;
            this.lineCurveSetting.UseVisualStyleBackColor = true;
            this.lineCurveSetting.Changed += new System.EventHandler(this.lineCurveSetting_Changed);
            // 
            // CurveInfoSettingControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxSetting);
            this.Name = "CurveInfoSettingControl";
            resources.ApplyResources(this, "$this");
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBoxSetting;
        private LineSettingButton lineCurveSetting;
    }
}
