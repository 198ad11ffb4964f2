using FOG.GraphControls.Settings;
using System;
using System.Drawing;
using FOG.Interfaces;
using System.Windows.Forms;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class SingleColorAreaFormatControl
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleColorAreaFormatControl));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbHorizontalAlignment = new System.Windows.Forms.ComboBox();
            this.ctrlFont = new FOG.GraphControls.Settings.FontSettingControl();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkUseAreaColor = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkShowBackground = new System.Windows.Forms.CheckBox();
            this.cmbCustomColor = new FOG.GraphControls.Settings.ColorSettingControl();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.cmbHorizontalAlignment);
            this.groupBox3.Controls.Add(this.ctrlFont);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cmbHorizontalAlignment
            // 
            this.cmbHorizontalAlignment.AccessibleDescription = null;
            this.cmbHorizontalAlignment.AccessibleName = null;
            resources.ApplyResources(this.cmbHorizontalAlignment, "cmbHorizontalAlignment");
            this.cmbHorizontalAlignment.BackgroundImage = null;
            this.cmbHorizontalAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHorizontalAlignment.Font = null;
            this.cmbHorizontalAlignment.FormattingEnabled = true;
            this.cmbHorizontalAlignment.Name = "cmbHorizontalAlignment";
            // 
            // ctrlFont
            // 
            this.ctrlFont.AccessibleDescription = null;
            this.ctrlFont.AccessibleName = null;
            resources.ApplyResources(this.ctrlFont, "ctrlFont");
            this.ctrlFont.BackgroundImage = null;
            this.ctrlFont.Font4Edit = new System.Drawing.Font("Tahoma", 8F);
            this.ctrlFont.Name = "ctrlFont";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // chkUseAreaColor
            // 
            this.chkUseAreaColor.AccessibleDescription = null;
            this.chkUseAreaColor.AccessibleName = null;
            resources.ApplyResources(this.chkUseAreaColor, "chkUseAreaColor");
            this.chkUseAreaColor.BackgroundImage = null;
            this.chkUseAreaColor.Font = null;
            this.chkUseAreaColor.Name = "chkUseAreaColor";
            this.chkUseAreaColor.UseVisualStyleBackColor = true;
            this.chkUseAreaColor.CheckedChanged += new System.EventHandler(this.OnUseAreaColorCheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.chkShowBackground);
            this.groupBox1.Controls.Add(this.cmbCustomColor);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkUseAreaColor);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkShowBackground
            // 
            this.chkShowBackground.AccessibleDescription = null;
            this.chkShowBackground.AccessibleName = null;
            resources.ApplyResources(this.chkShowBackground, "chkShowBackground");
            this.chkShowBackground.BackgroundImage = null;
            this.chkShowBackground.Font = null;
            this.chkShowBackground.Name = "chkShowBackground";
            this.chkShowBackground.UseVisualStyleBackColor = true;
            // 
            // cmbCustomColor
            // 
            this.cmbCustomColor.AccessibleDescription = null;
            this.cmbCustomColor.AccessibleName = null;
            resources.ApplyResources(this.cmbCustomColor, "cmbCustomColor");
            this.cmbCustomColor.BackgroundImage = null;
            this.cmbCustomColor.Color = System.Drawing.Color.White;
            this.cmbCustomColor.Font = null;
            this.cmbCustomColor.Name = "cmbCustomColor";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // SingleColorAreaFormatControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "SingleColorAreaFormatControl";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbHorizontalAlignment;
        private FontSettingControl ctrlFont;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkUseAreaColor;
        private System.Windows.Forms.GroupBox groupBox1;
        private ColorSettingControl cmbCustomColor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkShowBackground;
    }
}
