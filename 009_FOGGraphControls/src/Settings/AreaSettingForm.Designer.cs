using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace FOG.GraphControls.Settings
{
	partial class AreaSettingForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AreaSettingForm));
            this.lineSettingBorder = new LineSettingButton();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.ColorControl = new ColorSettingControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lineSettingBorder
            // 
            this.lineSettingBorder.Color = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.lineSettingBorder, "lineSettingBorder");
            this.lineSettingBorder.Name = "lineSettingBorder";
            this.lineSettingBorder.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingBorder.UseVisualStyleBackColor = true;
            this.lineSettingBorder.Changed += new System.EventHandler(this.lineSettingBorder_Changed);
            // 
            // labelColor
            // 
            componentResourceManager.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // labelWidth
            // 
            componentResourceManager.ApplyResources(this.labelWidth, "labelWidth");
            this.labelWidth.Name = "labelWidth";
            // 
            // panelExample
            // 
            componentResourceManager.ApplyResources(this.panelExample, "panelExample");
            this.panelExample.Name = "panelExample";
            this.panelExample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExample_Paint);
            // 
            // ColorControl
            // 
            this.ColorControl.Color = System.Drawing.Color.White;
            componentResourceManager.ApplyResources(this.ColorControl, "ColorControl");
            this.ColorControl.Name = "ColorControl";
            this.ColorControl.ValueChanged += new System.EventHandler(this.ColorControl_ValueChanged);
            // 
            // buttonOK
            // 
            componentResourceManager.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            componentResourceManager.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AreaSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            componentResourceManager.ApplyResources(this, "$this");
            this.Controls.Add(this.lineSettingBorder);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.ColorControl);
            this.Name = "AreaSettingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private ColorSettingControl ColorControl;
    	private Label labelColor;
    	private Label labelWidth;
    	private Panel panelExample;
		private Button buttonOK;
		private Button buttonCancel;
        private LineSettingButton lineSettingBorder;
	}
}
