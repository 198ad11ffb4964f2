using FOG.Common;

namespace Fog.Extension.Network.Design
{
    partial class NewManholeAtDistanceDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewManholeAtDistanceDialog));
            this.chkDrawPipe = new System.Windows.Forms.CheckBox();
            this.txtDistance = new FOG.Common.FogNumericControl(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkCopyManholeAttributes = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkDrawPipe
            // 
            resources.ApplyResources(this.chkDrawPipe, "chkDrawPipe");
            this.chkDrawPipe.Name = "chkDrawPipe";
            this.chkDrawPipe.UseVisualStyleBackColor = true;
            // 
            // txtDistance
            // 
            resources.ApplyResources(this.txtDistance, "txtDistance");
            this.txtDistance.Max = double.MaxValue;
            this.txtDistance.Min = double.MinValue;
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Value = null;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkCopyManholeAttributes
            // 
            resources.ApplyResources(this.chkCopyManholeAttributes, "chkCopyManholeAttributes");
            this.chkCopyManholeAttributes.Name = "chkCopyManholeAttributes";
            this.chkCopyManholeAttributes.UseVisualStyleBackColor = true;
            // 
            // NewManholeAtDistanceDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chkCopyManholeAttributes);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtDistance);
            this.Controls.Add(this.chkDrawPipe);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NewManholeAtDistanceDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkDrawPipe;
        private FOG.Common.FogNumericControl txtDistance;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkCopyManholeAttributes;
    }
}
