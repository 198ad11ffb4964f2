namespace FOG.GraphControls.Settings
{
    partial class LineSettingForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineSettingForm));
            this.labelColor = new System.Windows.Forms.Label();
            this.labelDashStyle = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.WidthStyleControl = new FOG.GraphControls.Settings.WidthStyleSettingControl();
            this.DashStyleControl = new FOG.GraphControls.Settings.DashStyleSettingControl();
            this.ColorControl = new FOG.GraphControls.Settings.ColorSettingControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // labelDashStyle
            // 
            resources.ApplyResources(this.labelDashStyle, "labelDashStyle");
            this.labelDashStyle.Name = "labelDashStyle";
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
            // WidthStyleControl
            // 
            resources.ApplyResources(this.WidthStyleControl, "WidthStyleControl");
            this.WidthStyleControl.Name = "WidthStyleControl";
            this.WidthStyleControl.WidthStyle = FOG.GraphControls.Settings.WidthStyle.OnePixel;
            this.WidthStyleControl.ValueChanged += new System.EventHandler(this.WidthStyleControl_ValueChanged);
            // 
            // DashStyleControl
            // 
            this.DashStyleControl.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            resources.ApplyResources(this.DashStyleControl, "DashStyleControl");
            this.DashStyleControl.Name = "DashStyleControl";
            this.DashStyleControl.ValueChanged += new System.EventHandler(this.DashStyleControl_ValueChanged);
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
            // LineSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelDashStyle);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.WidthStyleControl);
            this.Controls.Add(this.ColorControl);
            this.Controls.Add(this.DashStyleControl);
            this.Name = "LineSettingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DashStyleSettingControl DashStyleControl;
        private ColorSettingControl ColorControl;
        private WidthStyleSettingControl WidthStyleControl;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Label labelDashStyle;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Panel panelExample;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
