namespace FOG.GraphControls.Settings
{
    partial class DashStyleSettingControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashStyleSettingControl));
            this.dashStylePicker1 = new FOG.GraphControls.DashStylePicker();
            this.SuspendLayout();
            // 
            // dashStylePicker1
            // 
            this.dashStylePicker1.BackColor = System.Drawing.SystemColors.Window;
            this.dashStylePicker1.Context = null;
            resources.ApplyResources(this.dashStylePicker1, "dashStylePicker1");
            this.dashStylePicker1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dashStylePicker1.Name = "dashStylePicker1";
            this.dashStylePicker1.ReadOnly = false;
            this.dashStylePicker1.Value = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dashStylePicker1.ValueChanged += new System.EventHandler(this.dashStylePicker1_ValueChanged);
            // 
            // DashStyleSettingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dashStylePicker1);
            this.Name = "DashStyleSettingControl";
            this.ResumeLayout(false);

        }

        #endregion

        private FOG.GraphControls.DashStylePicker dashStylePicker1;
    }
}
