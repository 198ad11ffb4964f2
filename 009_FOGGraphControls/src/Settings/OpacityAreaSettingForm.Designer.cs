namespace FOG.GraphControls.Settings
{
    partial class OpacityAreaSettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ColorSettingControl ColorControl;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Panel panelExample;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private LineSettingButton lineSettingBorder;
        private System.Windows.Forms.NumericUpDown numOpacity;
        private System.Windows.Forms.Label label1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpacityAreaSettingForm));
            this.label1 = new System.Windows.Forms.Label();
            this.numOpacity = new System.Windows.Forms.NumericUpDown();
            this.lineSettingBorder = new FOG.GraphControls.Settings.LineSettingButton();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.ColorControl = new FOG.GraphControls.Settings.ColorSettingControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numOpacity)).BeginInit();
            this.SuspendLayout();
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
            // lineSettingBorder
            // 
            this.lineSettingBorder.Color = System.Drawing.Color.Transparent;
            this.lineSettingBorder.HelpFactory = null;
            resources.ApplyResources(this.lineSettingBorder, "lineSettingBorder");
            this.lineSettingBorder.Name = "lineSettingBorder";
            this.lineSettingBorder.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingBorder.UseVisualStyleBackColor = true;
            this.lineSettingBorder.Changed += new System.EventHandler(this.lineSettingBorder_Changed);
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // labelWidth
            // 
            resources.ApplyResources(this.labelWidth, "labelWidth");
            this.labelWidth.Name = "labelWidth";
            // 
            // panelExample
            // 
            resources.ApplyResources(this.panelExample, "panelExample");
            this.panelExample.Name = "panelExample";
            this.panelExample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExample_Paint);
            // 
            // ColorControl
            // 
            this.ColorControl.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.ColorControl, "ColorControl");
            this.ColorControl.Name = "ColorControl";
            this.ColorControl.ValueChanged += new System.EventHandler(this.ColorControl_ValueChanged);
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
            // OpacityAreaSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numOpacity);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.lineSettingBorder);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.ColorControl);
            this.Name = "OpacityAreaSettingForm";
            ((System.ComponentModel.ISupportInitialize)(this.numOpacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
