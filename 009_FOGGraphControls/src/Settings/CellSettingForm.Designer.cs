namespace FOG.GraphControls.Settings
{
    internal partial class CellSettingForm
	{
        private System.ComponentModel.IContainer components;
        private ColorSettingControl ColorControl;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Panel panelExample;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private LineSettingButton lineSettingBorder;
        private System.Windows.Forms.CheckBox checkBoxIsDrawHorizontal;
        private System.Windows.Forms.CheckBox checkBoxIsDrawVertical;
        private System.Windows.Forms.Label labelText;
        private TextSettingButton textSettingTable;

        /// <summary>
        /// Gibt die verwendeten Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellSettingForm));
            this.labelText = new System.Windows.Forms.Label();
            this.textSettingTable = new TextSettingButton();
            this.checkBoxIsDrawVertical = new System.Windows.Forms.CheckBox();
            this.checkBoxIsDrawHorizontal = new System.Windows.Forms.CheckBox();
            this.lineSettingBorder = new LineSettingButton();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.ColorControl = new ColorSettingControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // textSettingTable
            // 
            this.textSettingTable.Color = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.textSettingTable, "textSettingTable");
            this.textSettingTable.Name = "textSettingTable";
            this.textSettingTable.SampleBackColor = System.Drawing.Color.White;
            this.textSettingTable.UseVisualStyleBackColor = true;
            this.textSettingTable.Changed += new System.EventHandler(this.textSettingTable_Changed);
            // 
            // checkBoxIsDrawVertical
            // 
            resources.ApplyResources(this.checkBoxIsDrawVertical, "checkBoxIsDrawVertical");
            this.checkBoxIsDrawVertical.Checked = true;
            this.checkBoxIsDrawVertical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIsDrawVertical.Name = "checkBoxIsDrawVertical";
            this.checkBoxIsDrawVertical.UseVisualStyleBackColor = true;
            this.checkBoxIsDrawVertical.CheckedChanged += new System.EventHandler(this.checkBoxIsDrawVertical_CheckedChanged);
            // 
            // checkBoxIsDrawHorizontal
            // 
            resources.ApplyResources(this.checkBoxIsDrawHorizontal, "checkBoxIsDrawHorizontal");
            this.checkBoxIsDrawHorizontal.Checked = true;
            this.checkBoxIsDrawHorizontal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIsDrawHorizontal.Name = "checkBoxIsDrawHorizontal";
            this.checkBoxIsDrawHorizontal.UseVisualStyleBackColor = true;
            this.checkBoxIsDrawHorizontal.CheckedChanged += new System.EventHandler(this.checkBoxIsDrawHorizontal_CheckedChanged);
            // 
            // lineSettingBorder
            // 
            this.lineSettingBorder.Color = System.Drawing.Color.Transparent;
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
            // CellSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textSettingTable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkBoxIsDrawVertical);
            this.Controls.Add(this.checkBoxIsDrawHorizontal);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.lineSettingBorder);
            this.Controls.Add(this.ColorControl);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelWidth);
            this.Name = "CellSettingForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
