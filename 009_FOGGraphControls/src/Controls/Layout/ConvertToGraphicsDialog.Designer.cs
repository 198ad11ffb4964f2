namespace FOG.GraphControls.Controls.Layout
{
    internal partial class ConvertToGraphicsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkGroupGraphics;
        private System.Windows.Forms.CheckBox chkReplaceCurrentElement;
        private System.Windows.Forms.Button btnConvertToGraphics;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;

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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertToGraphicsDialog));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkGroupGraphics = new System.Windows.Forms.CheckBox();
            this.chkReplaceCurrentElement = new System.Windows.Forms.CheckBox();
            this.btnConvertToGraphics = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.chkGroupGraphics);
            this.groupBox2.Controls.Add(this.chkReplaceCurrentElement);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkGroupGraphics
            // 
            resources.ApplyResources(this.chkGroupGraphics, "chkGroupGraphics");
            this.chkGroupGraphics.Checked = true;
            this.chkGroupGraphics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGroupGraphics.Name = "chkGroupGraphics";
            this.chkGroupGraphics.UseVisualStyleBackColor = true;
            // 
            // chkReplaceCurrentElement
            // 
            resources.ApplyResources(this.chkReplaceCurrentElement, "chkReplaceCurrentElement");
            this.chkReplaceCurrentElement.Name = "chkReplaceCurrentElement";
            this.chkReplaceCurrentElement.UseVisualStyleBackColor = true;
            // 
            // btnConvertToGraphics
            // 
            resources.ApplyResources(this.btnConvertToGraphics, "btnConvertToGraphics");
            this.btnConvertToGraphics.Name = "btnConvertToGraphics";
            this.btnConvertToGraphics.UseVisualStyleBackColor = true;
            this.btnConvertToGraphics.Click += new System.EventHandler(this.btnConvertToGraphics_Click);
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
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ConvertToGraphicsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnConvertToGraphics);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ConvertToGraphicsDialog";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
