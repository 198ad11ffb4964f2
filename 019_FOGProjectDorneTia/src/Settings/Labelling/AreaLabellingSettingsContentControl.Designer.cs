using System;
using System.Drawing;
using FOG.Interfaces;
using System.Windows.Forms;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class AreaLabellingSettingsContentControl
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
            this.cmbAreaType = new System.Windows.Forms.ComboBox();
            this.pnlLabelingControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // cmbAreaType
            // 
            this.cmbAreaType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAreaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAreaType.FormattingEnabled = true;
            this.cmbAreaType.Location = new System.Drawing.Point(3, 3);
            this.cmbAreaType.Name = "cmbAreaType";
            this.cmbAreaType.Size = new System.Drawing.Size(526, 21);
            this.cmbAreaType.TabIndex = 0;
            this.cmbAreaType.SelectedIndexChanged += new System.EventHandler(this.cmbAreaType_SelectedIndexChanged);
            // 
            // pnlLabelingControl
            // 
            this.pnlLabelingControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLabelingControl.Location = new System.Drawing.Point(4, 32);
            this.pnlLabelingControl.Name = "pnlLabelingControl";
            this.pnlLabelingControl.Size = new System.Drawing.Size(527, 326);
            this.pnlLabelingControl.TabIndex = 1;
            // 
            // AreaLabellingSettingsContentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlLabelingControl);
            this.Controls.Add(this.cmbAreaType);
            this.Name = "AreaLabellingSettingsContentControl";
            this.Size = new System.Drawing.Size(532, 359);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cmbAreaType;
        private System.Windows.Forms.Panel pnlLabelingControl;
    }
}
