/*
 * A WinForms control that lets the user pick one of four licensing actions with radio buttons and
 * turns that choice into an ILicensingTask for the assigned license checker. Setting
 * CurrentLicenseChecker makes sure an option is selected, syncs which input panel is enabled, and
 * prefills the serial number and user name from the checker. CreateSelectedTask needs a checker to
 * be assigned first, and it reads the trimmed field values at the moment it is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.License.Properties;
using FOG.Interfaces;
using FOG.License.LicensingTasks;

namespace FOG.License
{
    public partial class SingleUserLicenseControl : UserControl
    {
        /// <summary>
        /// Stays null until the property setter runs, and CreateSelectedTask throws while it is
        /// null.
        /// </summary>
        private IIndividualLicenseChecker m_licenseChecker = null;

        public SingleUserLicenseControl()
        {
            InitializeComponent();
        }

        public IIndividualLicenseChecker CurrentLicenseChecker
        {
            get { return m_licenseChecker; }
            set
            {
                m_licenseChecker = value;
                // The refresh runs on every assignment, including null; with a null checker both
                // getters return "", so the serial and name boxes are cleared.
                UpdateForNewLicenseChecker();
            }
        }

        public ILicensingTask CreateSelectedTask()
        {
            ILicensingTask licenseTask = null;

            // Checked before any radio button is read, so no task is built without a target.
            if (CurrentLicenseChecker == null)
            {
                throw new LicenseException(Resources.NO_LICENSE_TARGET_SPECIFIED);
            }


            // Only one branch runs; if no option is checked, the method returns null.
            if (rbActivateWithSerial.Checked)
            {
                var task = new ActivateWithSerialTask(
                    CurrentLicenseChecker);
                // Every text field is trimmed, so spaces typed around the serial, email or name
                // are not passed on.
                task.ActivationParameters = new ActivationParameters
                {
                    SerialNumber = txtSerial.Text.Trim(),
                    UserEmail = txtEmail.Text.Trim(),
                    UserName = txtName.Text.Trim(),
                    OpenInPreview = chkPreviewEmail.Checked,
                    ParentWindow = this
                };
                licenseTask = task;
            }
            else if (rbApplyLicenseFile.Checked)
            {
                var task = new ApplyActivationFileTask(
                    CurrentLicenseChecker);
                task.ActivationFilePath = txtActivationFile.Text.Trim();

                licenseTask = task;
            }
            else if (rbApplySingleCode.Checked)
            {
                var task = new ApplySingleActivationKeyTask(
                    CurrentLicenseChecker);
                task.ActivationKey = txtActivationKey.Text.Trim();
                licenseTask = task;
            }
            else if (rbShowLicenseViewer.Checked)
            {
                var task = new ShowLicensesTask(CurrentLicenseChecker);
                task.ParentWindow = this;
                licenseTask = task;
            }

            return licenseTask;
        }

        private string SerialNumberFromLicenseFile
        {
            get
            {
                // Any exception from GetSerialNumber is swallowed and yields "", so the serial box
                // is blanked rather than the refresh failing.
                try
                {
                    return CurrentLicenseChecker != null ?
                        CurrentLicenseChecker.GetSerialNumber() : "";
                }
                catch
                {
                    return "";
                }
            }
        }

        private string UserName
        {
            get
            {
                // Same fallback as the serial number: a null checker or any exception gives an
                // empty name.
                try
                {
                    return CurrentLicenseChecker != null ?
                      CurrentLicenseChecker.UserName : "";
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Overwrites whatever the user typed in the serial and name boxes with the checker's
        /// values, while the email box is left unchanged.
        /// </summary>
        private void UpdateEngineSpecificInfo()
        {
            txtSerial.Text = SerialNumberFromLicenseFile;
            txtName.Text = UserName;
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            // Errors from creating or showing the dialog are ignored, and the file box keeps its
            // old text.
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.InitialDirectory = "c:\\";
                fileDialog.Filter = Properties.Resources.ACTIVATIONS_FILE_FILTER;
                fileDialog.Multiselect = false;
                fileDialog.ValidateNames = true;
                fileDialog.ShowHelp = false;

                // Only a confirmed choice replaces the path; cancelling keeps the previous text.
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtActivationFile.Text = fileDialog.FileName;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wired to the Click event of all four radio buttons. Each panel is enabled only while its
        /// own option is selected, and the viewer option has no panel, so choosing it disables all
        /// three.
        /// </summary>
        private void ActivationOption_CheckedChanged(object sender, EventArgs e)
        {
            pnlSerial.Enabled = rbActivateWithSerial.Checked;
            pntSingleKey.Enabled = rbApplySingleCode.Checked;
            pnlActivationFile.Enabled = rbApplyLicenseFile.Checked;
        }

        private void UpdateForNewLicenseChecker()
        {
            // With nothing selected, the serial option becomes the default; otherwise the panels
            // are re-synced to the current choice.
            if (!rbActivateWithSerial.Checked &&
                !rbApplyLicenseFile.Checked &&
                !rbApplySingleCode.Checked &&
                !rbShowLicenseViewer.Checked)
            {
                rbActivateWithSerial.Checked = true;
            }
            else
            {
                ActivationOption_CheckedChanged(this, new EventArgs());
            }

            // The prefill runs whichever option is selected, so the serial and name boxes are
            // refreshed even when they are disabled.
            UpdateEngineSpecificInfo();
        }
    }
}
