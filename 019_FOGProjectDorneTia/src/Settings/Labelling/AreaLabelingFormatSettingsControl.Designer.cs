using System;
using System.Drawing;
using FOG.Interfaces;
using System.Windows.Forms;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class AreaLabelingFormatSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            pnlControls.Controls.Clear();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaLabelingFormatSettingsControl));
            this.cmbAreaType = new System.Windows.Forms.ComboBox();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // cmbAreaType
            // 
            resources.ApplyResources(this.cmbAreaType, "cmbAreaType");
            this.cmbAreaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAreaType.FormattingEnabled = true;
            this.cmbAreaType.Name = "cmbAreaType";
            this.cmbAreaType.SelectedIndexChanged += new System.EventHandler(this.cmbAreaType_SelectedIndexChanged);
            // 
            // pnlControls
            // 
            resources.ApplyResources(this.pnlControls, "pnlControls");
            this.pnlControls.Name = "pnlControls";
            // 
            // AreaLabelingFormatSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlControls);
            this.Controls.Add(this.cmbAreaType);
            this.Name = "AreaLabelingFormatSettingsControl";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cmbAreaType;

        private System.Windows.Forms.Panel pnlControls;
    }
}
