using System.Drawing;
using System.Windows.Forms;
using FOG.Common;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    partial class He7Flooding2DDivideSiteAreasByModelBoundaryDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblIntro;
        private CheckBox chkStreets;
        private CheckBox chkNaturalAreas;
        private CheckBox chkGreenAreas;
        private GroupBox grbOptional;
        protected Button btnOk;
        protected Button bttCancel;
        protected Button btnHelp;
        private Label lblSqMeters;
        private FogNumericControl nmMinimalArea;
        private Label lblMinimalArea;
        private CheckBox chkApplyForVisibleExtent;
        private CheckBox chkSelectedBoundariesOnly;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(He7Flooding2DDivideSiteAreasByModelBoundaryDialog));
            this.lblIntro = new System.Windows.Forms.Label();
            this.chkStreets = new System.Windows.Forms.CheckBox();
            this.chkNaturalAreas = new System.Windows.Forms.CheckBox();
            this.chkGreenAreas = new System.Windows.Forms.CheckBox();
            this.grbOptional = new System.Windows.Forms.GroupBox();
            this.chkApplyForVisibleExtent = new System.Windows.Forms.CheckBox();
            this.chkSelectedBoundariesOnly = new System.Windows.Forms.CheckBox();
            this.lblSqMeters = new System.Windows.Forms.Label();
            this.nmMinimalArea = new FOG.Common.FogNumericControl(this.components);
            this.lblMinimalArea = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.bttCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grbOptional.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIntro
            // 
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.Name = "lblIntro";
            // 
            // chkStreets
            // 
            resources.ApplyResources(this.chkStreets, "chkStreets");
            this.chkStreets.Name = "chkStreets";
            this.chkStreets.UseVisualStyleBackColor = true;
            // 
            // chkNaturalAreas
            // 
            resources.ApplyResources(this.chkNaturalAreas, "chkNaturalAreas");
            this.chkNaturalAreas.Name = "chkNaturalAreas";
            this.chkNaturalAreas.UseVisualStyleBackColor = true;
            // 
            // chkGreenAreas
            // 
            resources.ApplyResources(this.chkGreenAreas, "chkGreenAreas");
            this.chkGreenAreas.Name = "chkGreenAreas";
            this.chkGreenAreas.UseVisualStyleBackColor = true;
            // 
            // grbOptional
            // 
            resources.ApplyResources(this.grbOptional, "grbOptional");
            this.grbOptional.Controls.Add(this.chkApplyForVisibleExtent);
            this.grbOptional.Controls.Add(this.chkSelectedBoundariesOnly);
            this.grbOptional.Controls.Add(this.lblSqMeters);
            this.grbOptional.Controls.Add(this.nmMinimalArea);
            this.grbOptional.Controls.Add(this.lblMinimalArea);
            this.grbOptional.Name = "grbOptional";
            this.grbOptional.TabStop = false;
            // 
            // chkApplyForVisibleExtent
            // 
            resources.ApplyResources(this.chkApplyForVisibleExtent, "chkApplyForVisibleExtent");
            this.chkApplyForVisibleExtent.Name = "chkApplyForVisibleExtent";
            this.chkApplyForVisibleExtent.UseVisualStyleBackColor = true;
            // 
            // chkSelectedBoundariesOnly
            // 
            resources.ApplyResources(this.chkSelectedBoundariesOnly, "chkSelectedBoundariesOnly");
            this.chkSelectedBoundariesOnly.Name = "chkSelectedBoundariesOnly";
            this.chkSelectedBoundariesOnly.UseVisualStyleBackColor = true;
            // 
            // lblSqMeters
            // 
            resources.ApplyResources(this.lblSqMeters, "lblSqMeters");
            this.lblSqMeters.Name = "lblSqMeters";
            // 
            // nmMinimalArea
            // 
            resources.ApplyResources(this.nmMinimalArea, "nmMinimalArea");
            this.nmMinimalArea.Max = 1.7976931348623157E+308;
            this.nmMinimalArea.Min = -1.7976931348623157E+308;
            this.nmMinimalArea.Name = "nmMinimalArea";
            this.nmMinimalArea.Precision = -1;
            this.nmMinimalArea.Value = 0D;
            // 
            // lblMinimalArea
            // 
            resources.ApplyResources(this.lblMinimalArea, "lblMinimalArea");
            this.lblMinimalArea.Name = "lblMinimalArea";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.CausesValidation = false;
            this.bttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new System.EventHandler(this.bttCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // He7Flooding2DDivideSiteAreasByModelBoundaryDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.bttCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grbOptional);
            this.Controls.Add(this.chkGreenAreas);
            this.Controls.Add(this.chkNaturalAreas);
            this.Controls.Add(this.chkStreets);
            this.Controls.Add(this.lblIntro);
            this.Name = "He7Flooding2DDivideSiteAreasByModelBoundaryDialog";
            this.grbOptional.ResumeLayout(false);
            this.grbOptional.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
