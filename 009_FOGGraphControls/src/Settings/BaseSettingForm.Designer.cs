using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    partial class BaseSettingForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseSettingForm));
            this.SuspendLayout();
            // 
            // BaseSettingForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "BaseSettingForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
