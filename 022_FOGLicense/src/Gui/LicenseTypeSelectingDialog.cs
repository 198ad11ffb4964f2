/*
 * Dialog that lets the user pick which license engine to work with and returns the choice through
 * LicenseEngine.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FOG.License.Gui
{
    public class LicenseTypeSelectingDialog : Form
    {
        public LicenseTypeSelectingDialog()
        {
            // The UI culture is set before InitializeComponent so that the resource texts load in
            // the current culture.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // Any state other than rbHystemExtran checked maps to MouseEpanet.
            LicenseEngine = rbHystemExtran.Checked ? LicenseEngineType.HystemExtran : LicenseEngineType.MouseEpanet;
            Close();
        }

        /// <summary>
        /// Set it before showing the dialog to preselect an option, and read it after an OK result.
        /// Cancel leaves it as it was.
        /// </summary>
        public LicenseEngineType LicenseEngine { get; set; }

        private void LicenseTypeSelectingDialog_Load(object sender, EventArgs e)
        {
            // Both buttons are set from the property, so the designer default of rbMouseEpanet
            // checked is overridden on load.
            rbHystemExtran.Checked = LicenseEngine == LicenseEngineType.HystemExtran;
            rbMouseEpanet.Checked = LicenseEngine == LicenseEngineType.MouseEpanet;
        }

        #region Windows Form Designer generated code

        private IContainer components;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseTypeSelectingDialog));
            this.label1 = new Label();
            this.rbMouseEpanet = new RadioButton();
            this.rbHystemExtran = new RadioButton();
            this.btnClose = new Button();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbMouseEpanet
            // 
            resources.ApplyResources(this.rbMouseEpanet, "rbMouseEpanet");
            this.rbMouseEpanet.Checked = true;
            this.rbMouseEpanet.Name = "rbMouseEpanet";
            this.rbMouseEpanet.TabStop = true;
            this.rbMouseEpanet.UseVisualStyleBackColor = true;
            // 
            // rbHystemExtran
            // 
            resources.ApplyResources(this.rbHystemExtran, "rbHystemExtran");
            this.rbHystemExtran.Name = "rbHystemExtran";
            this.rbHystemExtran.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // LicenseTypeSelectingDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rbHystemExtran);
            this.Controls.Add(this.rbMouseEpanet);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseTypeSelectingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.LicenseTypeSelectingDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private RadioButton rbMouseEpanet;
        private RadioButton rbHystemExtran;
        private Button btnClose;
        private Button btnOK;
    }
}
