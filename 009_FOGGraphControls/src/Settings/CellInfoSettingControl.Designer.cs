using FOG.Common;

namespace FOG.GraphControls.Settings
{
    internal partial class CellInfoSettingControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTextSize;
        private System.Windows.Forms.GroupBox groupBoxSetting;
        private System.Windows.Forms.CheckBox checkBoxIsVisible;
        private FogNumericControl numPrecision;
        private System.Windows.Forms.Label lblPrecision;
        private FogNumericControl numTextSize;

        /// <summary>
        /// Gibt die verwendeten Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellInfoSettingControl));
            this.lblTextSize = new System.Windows.Forms.Label();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.checkBoxIsVisible = new System.Windows.Forms.CheckBox();
            this.lblPrecision = new System.Windows.Forms.Label();
            this.numPrecision = new FogNumericControl(this.components);
            this.numTextSize = new FogNumericControl(this.components);
            this.groupBoxSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTextSize
            // 
            resources.ApplyResources(this.lblTextSize, "lblTextSize");
            this.lblTextSize.Name = "lblTextSize";
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.numTextSize);
            this.groupBoxSetting.Controls.Add(this.numPrecision);
            this.groupBoxSetting.Controls.Add(this.lblPrecision);
            this.groupBoxSetting.Controls.Add(this.lblTextSize);
            this.groupBoxSetting.Controls.Add(this.checkBoxIsVisible);
            resources.ApplyResources(this.groupBoxSetting, "groupBoxSetting");
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.TabStop = false;
            // 
            // checkBoxIsVisible
            // 
            resources.ApplyResources(this.checkBoxIsVisible, "checkBoxIsVisible");
            this.checkBoxIsVisible.Checked = true;
            this.checkBoxIsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIsVisible.Name = "checkBoxIsVisible";
            this.checkBoxIsVisible.UseVisualStyleBackColor = true;
            this.checkBoxIsVisible.CheckedChanged += new System.EventHandler(this.checkBoxIsVisible_CheckedChanged);
            // 
            // lblPrecision
            // 
            resources.ApplyResources(this.lblPrecision, "lblPrecision");
            this.lblPrecision.Name = "lblPrecision";
            // 
            // numPrecision
            // 
            this.numPrecision.DataType = FogNumericControl.NumericType.Short;
            this.numPrecision.Editable = true;
            resources.ApplyResources(this.numPrecision, "numPrecision");
            this.numPrecision.Max = short.MaxValue;
            this.numPrecision.Min = short.MinValue;
            this.numPrecision.Name = "numPrecision";
            this.numPrecision.Value = null;
            this.numPrecision.TextChanged += new System.EventHandler(this.numPrecision_TextChanged);
            // 
            // numTextSize
            // 
            this.numTextSize.DataType = FogNumericControl.NumericType.Short;
            this.numTextSize.Editable = true;
            resources.ApplyResources(this.numTextSize, "numTextSize");
            this.numTextSize.Max = short.MaxValue;
            this.numTextSize.Min = short.MinValue;
            this.numTextSize.Name = "numTextSize";
            this.numTextSize.Value = null;
            this.numTextSize.TextChanged += new System.EventHandler(this.numTextSize_TextChanged);
            // 
            // CellInfoSettingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSetting);
            this.Name = "CellInfoSettingControl";
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
