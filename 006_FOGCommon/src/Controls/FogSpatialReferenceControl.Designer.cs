using System;
using System.Windows.Forms;
namespace FOG.Common.Controls
{
    partial class FogSpatialReferenceControl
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
            this.txtCoordSystem = new System.Windows.Forms.TextBox();
            this.btnChangeCoordSystem = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtCoordSystem
            // 
            this.txtCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCoordSystem.Location = new System.Drawing.Point(0, 0);
            this.txtCoordSystem.Name = "txtCoordSystem";
            this.txtCoordSystem.ReadOnly = true;
            this.txtCoordSystem.Size = new System.Drawing.Size(353, 20);
            this.txtCoordSystem.TabIndex = 12;
            // 
            // btnChangeCoordSystem
            // 
            this.btnChangeCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeCoordSystem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnChangeCoordSystem.Location = new System.Drawing.Point(360, -1);
            this.btnChangeCoordSystem.Name = "btnChangeCoordSystem";
            this.btnChangeCoordSystem.Size = new System.Drawing.Size(31, 20);
            this.btnChangeCoordSystem.TabIndex = 13;
            this.btnChangeCoordSystem.Text = "...";
            this.btnChangeCoordSystem.UseVisualStyleBackColor = true;
            this.btnChangeCoordSystem.Click += new System.EventHandler(this.btnChangeCoordSystem_Click);
            // 
            // FogSpatialReferenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtCoordSystem);
            this.Controls.Add(this.btnChangeCoordSystem);
            this.Name = "FogSpatialReferenceControl";
            this.Size = new System.Drawing.Size(390, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.TextBox txtCoordSystem;
        private System.Windows.Forms.Button btnChangeCoordSystem;
    }
}
