namespace FOG.GraphControls.Settings
{
    partial class FontSettingControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontSettingControl));
            this.fontControl = new FontPicker();
            this.SuspendLayout();
            // 
            // fontControl
            // 
            resources.ApplyResources(this.fontControl, "fontControl");
            this.fontControl.BackColor = System.Drawing.SystemColors.Window;
            this.fontControl.Context = null;
            this.fontControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fontControl.Name = "fontControl";
            this.fontControl.ReadOnly = false;
            this.fontControl.Value = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fontControl.ValueChanged += new System.EventHandler(this.fontControl_ValueChanged);
            // 
            // FontSettingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fontControl);
            this.Name = "FontSettingControl";
            this.ResumeLayout(false);

        }

        #endregion

        private FontPicker fontControl;
    }
}
