/*
 * Modal about dialog that shows the build and release version and the license version, and offers
 * buttons to open the license dialog and to check for updates. Its Load handler fills in the
 * version labels. The button handlers call into the extension's license service or a new
 * He7UpdateChecker. Each handler catches exceptions and shows them as a warning, so a failure
 * never closes the dialog. The layout is built in InitializeComponent from the form's resources.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using Evdania.Gui.Controls;

namespace Fog.Evdania.Application
{
    /// <summary>
    /// Defines a HystemExtranAboutDialog
    /// </summary>
    public class He7AboutDialog : LocalizableDialog
    {
        private readonly IFogExtension m_extension;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelProductName;
        private Label labelVersion;
        private Label labelAllRightsReserved;
        private Button okButton;
        private Label label1;
        private PictureBox pictureBoxLogo;
        private Label labelCopyrightDisclaimer;
        private Label labelDescription;
        private Button btnShowLicense;
        private Label lblLicenseVersion;
        private Button btnTestUpdateChecker;
        private Button btnLookForUpdates;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extension"></param>
        public He7AboutDialog(IFogExtension extension)
        {
            // Stored before InitializeComponent; the Load and click handlers read it.
            m_extension = extension;
            InitializeComponent();
        }

        /// <summary>
        /// Double-clicking the logo opens the license info dialog, which has no button of its own.
        /// </summary>
        private void pictureBoxLogo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                m_extension.License.ShowLicenseInfoDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        private void btnShowLicense_Click(object sender, EventArgs e)
        {
            try
            {
                m_extension.License.ShowLicenseDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        private static string GetVersionText()
        {
            AssemblyName executingAssemblyName = typeof(He7AboutDialog).Assembly.GetName();
            string version = executingAssemblyName.Version.ToString();
            return version;
        }

        /// <summary>
        /// The test button is hidden first, so it stays hidden if anything below throws before the
        /// internal check runs.
        /// </summary>
        private void HystemExtranAboutDialog_Load(object sender, EventArgs e)
        {
            btnTestUpdateChecker.Visible = false;

            try
            {
                string version = GetVersionText();
                // Fills the placeholders in the resource text: "%build%" gets the assembly version
                // and "%application_version%" gets the release version name.
                labelVersion.Text = labelVersion.Text.Replace("%build%", version).Replace("%application_version%", m_extension.FogApplication.Version.MainApplicationReleaseVersionName);
                lblLicenseVersion.Text = m_extension.License.LicenseVersion;
                // The test update button is shown only when this helper returns true.
                if(HelperClassGeneral.HE7intern())
                {
                    btnTestUpdateChecker.Visible = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        private void btnTestUpdateChecker_Click(object sender, EventArgs e)
        {
            var testUpdateChecker = new TestUpdateCheckerDialog();
            testUpdateChecker.ShowDialog(this);
        }

        /// <summary>
        /// Forces an update check even if one already ran recently.
        /// </summary>
        private void btnLookForUpdates_Click(object sender, EventArgs e)
        {
            try
            {
                var updateChecker = new He7UpdateChecker();
                updateChecker.ForceCheckForUpdates();
            }
            catch(FogValidationException ex)
            {
                // A validation failure shows only its message.
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
            catch(Exception ex)
            {
                // Any other exception shows its full text, including the stack trace.
                CommonUtils.ShowWarningMessage(this, ex.ToString());
            }
        }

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

        /// <summary>
        /// Builds the controls from the form's resources and places them in a grid. It also wires
        /// up the handlers; the OK button is both the accept and the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(He7AboutDialog));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelCopyrightDisclaimer = new Label();
            this.labelDescription = new Label();
            this.labelProductName = new Label();
            this.labelAllRightsReserved = new Label();
            this.labelVersion = new Label();
            this.label1 = new Label();
            this.pictureBoxLogo = new PictureBox();
            this.lblLicenseVersion = new Label();
            this.okButton = new Button();
            this.btnShowLicense = new Button();
            this.btnTestUpdateChecker = new Button();
            this.btnLookForUpdates = new Button();
            this.tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.labelCopyrightDisclaimer, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.labelDescription, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelProductName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelAllRightsReserved, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.labelVersion, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxLogo, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblLicenseVersion, 1, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            //
            // labelCopyrightDisclaimer
            //
            this.tableLayoutPanel.SetColumnSpan(this.labelCopyrightDisclaimer, 2);
            resources.ApplyResources(this.labelCopyrightDisclaimer, "labelCopyrightDisclaimer");
            this.labelCopyrightDisclaimer.Name = "labelCopyrightDisclaimer";
            //
            // labelDescription
            //
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            //
            // labelProductName
            //
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.Name = "labelProductName";
            //
            // labelAllRightsReserved
            //
            resources.ApplyResources(this.labelAllRightsReserved, "labelAllRightsReserved");
            this.tableLayoutPanel.SetColumnSpan(this.labelAllRightsReserved, 2);
            this.labelAllRightsReserved.Name = "labelAllRightsReserved";
            //
            // labelVersion
            //
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.tableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";
            //
            // pictureBoxLogo
            //
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.tableLayoutPanel.SetRowSpan(this.pictureBoxLogo, 2);
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.MouseDoubleClick += new MouseEventHandler(this.pictureBoxLogo_MouseDoubleClick);
            //
            // lblLicenseVersion
            //
            resources.ApplyResources(this.lblLicenseVersion, "lblLicenseVersion");
            this.lblLicenseVersion.Name = "lblLicenseVersion";
            //
            // okButton
            //
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Name = "okButton";
            //
            // btnShowLicense
            //
            resources.ApplyResources(this.btnShowLicense, "btnShowLicense");
            this.btnShowLicense.Name = "btnShowLicense";
            this.btnShowLicense.Click += new EventHandler(this.btnShowLicense_Click);
            //
            // btnTestUpdateChecker
            //
            resources.ApplyResources(this.btnTestUpdateChecker, "btnTestUpdateChecker");
            this.btnTestUpdateChecker.Name = "btnTestUpdateChecker";
            this.btnTestUpdateChecker.Click += new EventHandler(this.btnTestUpdateChecker_Click);
            //
            // btnLookForUpdates
            //
            resources.ApplyResources(this.btnLookForUpdates, "btnLookForUpdates");
            this.btnLookForUpdates.Name = "btnLookForUpdates";
            this.btnLookForUpdates.Click += new EventHandler(this.btnLookForUpdates_Click);
            //
            // He7AboutDialog
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.okButton;
            this.CausesValidation = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnLookForUpdates);
            this.Controls.Add(this.btnTestUpdateChecker);
            this.Controls.Add(this.btnShowLicense);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "He7AboutDialog";
            this.Load += new EventHandler(this.HystemExtranAboutDialog_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
