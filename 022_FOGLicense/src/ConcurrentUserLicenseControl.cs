/*
 * Offers two choices for a concurrent license, replacing the license file or viewing licenses, and
 * turns the chosen one into a licensing task. Assigning CurrentLicenseChecker makes sure one
 * option is selected and that the file panel matches it. CreateSelectedTask then reads the radio
 * buttons and the file text box to build the task.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.License.LicensingTasks;
using FOG.License.Properties;

namespace FOG.License
{
    public class ConcurrentUserLicenseControl : UserControl
    {
        private IIndividualLicenseChecker m_licenseChecker;

        public ConcurrentUserLicenseControl()
        {
            InitializeComponent();
        }

        public IIndividualLicenseChecker CurrentLicenseChecker
        {
            get { return m_licenseChecker; }
            // Setting the checker, even to the same value, resyncs the option buttons and the
            // panel.
            set { m_licenseChecker = value; UpdateForNewLicenseChecker(); }
        }

        public ILicensingTask CreateSelectedTask()
        {
            ILicensingTask task = null;
            // A missing checker is an error. With a checker but neither option checked, the method
            // returns null.
            if (CurrentLicenseChecker == null)
            {
                throw new LicenseException(Resources.NO_LICENSE_TARGET_SPECIFIED);
            }
            task = null;
            if(rbChangeLicenseFile.Checked)
            {
                // The path is passed exactly as typed or picked; no check that the file exists is
                // made here.
                task = new ChangeConcurrentLicense(CurrentLicenseChecker) { ConcurrentLicensePath = txtLicenseFile.Text };
            }
            else if (rbShowLicenseViewer.Checked)
            {
                task = new ShowLicensesTask(CurrentLicenseChecker) { ParentWindow = this } ;
            }
            return task;
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from building or showing the dialog is swallowed, and the text box
                // keeps its old value.
                var dialog = new OpenFileDialog();
                dialog.InitialDirectory = @"c:\";
                dialog.Filter = Resources.LICENSE_FILE_FILTER;
                dialog.Multiselect = false;
                dialog.ValidateNames = true;
                dialog.ShowHelp = false;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtLicenseFile.Text = dialog.FileName;
                }
            }
            catch { }
        }

        private void ActivationOption_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so the file controls are usable only while
            // the change option is checked.
            pnlChangeLicenseFile.Enabled = rbChangeLicenseFile.Checked;
        }

        private void UpdateForNewLicenseChecker()
        {
            // Checking rbChangeLicenseFile raises CheckedChanged, which already syncs the panel.
            // Otherwise the handler is called directly so the panel reflects the current state.
            if (!rbChangeLicenseFile.Checked && !rbShowLicenseViewer.Checked)
            {
                rbChangeLicenseFile.Checked = true;
            }
            else
            {
                ActivationOption_CheckedChanged(this, EventArgs.Empty);
            }
        }

        #region Component Designer generated code

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts and layout come from the resource file, and both radio buttons are wired to
        /// ActivationOption_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConcurrentUserLicenseControl));
            this.label1 = new Label();
            this.btnOpenFile = new Button();
            this.txtLicenseFile = new TextBox();
            this.rbChangeLicenseFile = new RadioButton();
            this.pnlChangeLicenseFile = new Panel();
            this.rbShowLicenseViewer = new RadioButton();
            this.pnlChangeLicenseFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.AccessibleDescription = null;
            this.btnOpenFile.AccessibleName = null;
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.BackgroundImage = null;
            this.btnOpenFile.Font = null;
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new EventHandler(this.btnOpenFile_Click);
            // 
            // txtLicenseFile
            // 
            this.txtLicenseFile.AccessibleDescription = null;
            this.txtLicenseFile.AccessibleName = null;
            resources.ApplyResources(this.txtLicenseFile, "txtLicenseFile");
            this.txtLicenseFile.BackgroundImage = null;
            this.txtLicenseFile.Font = null;
            this.txtLicenseFile.Name = "txtLicenseFile";
            // 
            // rbChangeLicenseFile
            // 
            this.rbChangeLicenseFile.AccessibleDescription = null;
            this.rbChangeLicenseFile.AccessibleName = null;
            resources.ApplyResources(this.rbChangeLicenseFile, "rbChangeLicenseFile");
            this.rbChangeLicenseFile.BackgroundImage = null;
            this.rbChangeLicenseFile.Font = null;
            this.rbChangeLicenseFile.Name = "rbChangeLicenseFile";
            this.rbChangeLicenseFile.TabStop = true;
            this.rbChangeLicenseFile.UseVisualStyleBackColor = true;
            this.rbChangeLicenseFile.CheckedChanged += new EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // pnlChangeLicenseFile
            // 
            this.pnlChangeLicenseFile.AccessibleDescription = null;
            this.pnlChangeLicenseFile.AccessibleName = null;
            resources.ApplyResources(this.pnlChangeLicenseFile, "pnlChangeLicenseFile");
            this.pnlChangeLicenseFile.BackgroundImage = null;
            this.pnlChangeLicenseFile.Controls.Add(this.btnOpenFile);
            this.pnlChangeLicenseFile.Controls.Add(this.txtLicenseFile);
            this.pnlChangeLicenseFile.Controls.Add(this.label1);
            this.pnlChangeLicenseFile.Font = null;
            this.pnlChangeLicenseFile.Name = "pnlChangeLicenseFile";
            // 
            // rbShowLicenseViewer
            // 
            this.rbShowLicenseViewer.AccessibleDescription = null;
            this.rbShowLicenseViewer.AccessibleName = null;
            resources.ApplyResources(this.rbShowLicenseViewer, "rbShowLicenseViewer");
            this.rbShowLicenseViewer.BackgroundImage = null;
            this.rbShowLicenseViewer.Font = null;
            this.rbShowLicenseViewer.Name = "rbShowLicenseViewer";
            this.rbShowLicenseViewer.TabStop = true;
            this.rbShowLicenseViewer.UseVisualStyleBackColor = true;
            this.rbShowLicenseViewer.CheckedChanged += new EventHandler(this.ActivationOption_CheckedChanged);
            // 
            // ConcurrentUserLicenseControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.rbShowLicenseViewer);
            this.Controls.Add(this.pnlChangeLicenseFile);
            this.Controls.Add(this.rbChangeLicenseFile);
            this.Font = null;
            this.Name = "ConcurrentUserLicenseControl";
            this.pnlChangeLicenseFile.ResumeLayout(false);
            this.pnlChangeLicenseFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private Button btnOpenFile;
        private TextBox txtLicenseFile;
        private RadioButton rbChangeLicenseFile;
        private Panel pnlChangeLicenseFile;
        private RadioButton rbShowLicenseViewer;
    }
}
