namespace FOG.GraphControls.Settings
{
	partial class SymbolSettingForm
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

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolSettingForm));
            this.label2 = new System.Windows.Forms.Label();
            this.radiusSymbol = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxTypeSymbol = new System.Windows.Forms.ComboBox();
            this.areaSettingButton = new FOG.GraphControls.Settings.AreaSettingButton();
            this.labelColor = new System.Windows.Forms.Label();
            this.panelExample = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.radiusSymbol)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // radiusSymbol
            // 
            resources.ApplyResources(this.radiusSymbol, "radiusSymbol");
            this.radiusSymbol.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.radiusSymbol.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radiusSymbol.Name = "radiusSymbol";
            this.radiusSymbol.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.radiusSymbol.ValueChanged += new System.EventHandler(this.radiusSymbol_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxTypeSymbol
            // 
            this.comboBoxTypeSymbol.FormattingEnabled = true;
            this.comboBoxTypeSymbol.Items.AddRange(new object[] {
            resources.GetString("comboBoxTypeSymbol.Items"),
            resources.GetString("comboBoxTypeSymbol.Items1"),
            resources.GetString("comboBoxTypeSymbol.Items2"),
            resources.GetString("comboBoxTypeSymbol.Items3")});
            resources.ApplyResources(this.comboBoxTypeSymbol, "comboBoxTypeSymbol");
            this.comboBoxTypeSymbol.Name = "comboBoxTypeSymbol";
            this.comboBoxTypeSymbol.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypeSymbol_SelectedIndexChanged);
            // 
            // areaSettingButton
            // 
            this.areaSettingButton.Color = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.areaSettingButton, "areaSettingButton");
            this.areaSettingButton.Name = "areaSettingButton";
            this.areaSettingButton.SampleBackColor = System.Drawing.Color.White;
            this.areaSettingButton.UseVisualStyleBackColor = true;
            this.areaSettingButton.Changed += new System.EventHandler(this.areaSettingButton_Changed);
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // panelExample
            // 
            resources.ApplyResources(this.panelExample, "panelExample");
            this.panelExample.Name = "panelExample";
            this.panelExample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExample_Paint);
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
            // SymbolSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radiusSymbol);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxTypeSymbol);
            this.Controls.Add(this.areaSettingButton);
            this.Controls.Add(this.panelExample);
            this.Controls.Add(this.labelColor);
            this.Name = "SymbolSettingForm";
            ((System.ComponentModel.ISupportInitialize)(this.radiusSymbol)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.Panel panelExample;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private AreaSettingButton areaSettingButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxTypeSymbol;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown radiusSymbol;
	}
}
