namespace FOG.GraphControls.Settings
{
    partial class GradientAreaSettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ColorSettingControl ctrlColorTop;
        private System.Windows.Forms.Label labelColorTop;
        private System.Windows.Forms.Panel panelExample;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.NumericUpDown numOpacity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ColorSettingControl ctrlColorBottom;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradientAreaSettingForm));
            this.label2 = new System.Windows.Forms.Label();
            this.ctrlColorBottom = new FOG.GraphControls.Settings.ColorSettingControl();
            this.label1 = new System.Windows.Forms.Label();
            this.numOpacity = new System.Windows.Forms.NumericUpDown();
            this.labelColorTop = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.ctrlColorTop = new FOG.GraphControls.Settings.ColorSettingControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numOpacity)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ctrlColorBottom
            // 
            this.ctrlColorBottom.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.ctrlColorBottom, "ctrlColorBottom");
            this.ctrlColorBottom.Name = "ctrlColorBottom";
            this.ctrlColorBottom.ValueChanged += new System.EventHandler(this.ctrlColorBottom_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numOpacity
            // 
            resources.ApplyResources(this.numOpacity, "numOpacity");
            this.numOpacity.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numOpacity.Name = "numOpacity";
            this.numOpacity.ValueChanged += new System.EventHandler(this.numOpacity_ValueChanged);
            // 
            // labelColorTop
            // 
            resources.ApplyResources(this.labelColorTop, "labelColorTop");
            this.labelColorTop.Name = "labelColorTop";
            // 
            // panelExample
            // 
            resources.ApplyResources(this.panelExample, "panelExample");
            this.panelExample.Name = "panelExample";
            this.panelExample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExample_Paint);
            // 
            // ctrlColorTop
            // 
            this.ctrlColorTop.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.ctrlColorTop, "ctrlColorTop");
            this.ctrlColorTop.Name = "ctrlColorTop";
            this.ctrlColorTop.ValueChanged += new System.EventHandler(this.ctrlColorTop_ValueChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // GradientAreaSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.ctrlColorBottom);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numOpacity);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.labelColorTop);
            this.Controls.Add(this.ctrlColorTop);
            this.Name = "GradientAreaSettingForm";
            ((System.ComponentModel.ISupportInitialize)(this.numOpacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
