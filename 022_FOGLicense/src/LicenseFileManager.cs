/*
 * Dialog in which the user picks one of LicenseCheckers from a combo box and a licensing task in
 * the embedded MouseEpanetLicenseControl. LicenseCheckers, and optionally CurrentLicenseChecker as
 * a preselection, are set before the form loads. Load binds the array, preselects the given
 * checker or the first one, and pushes the selection into the control. OK builds the task from the
 * control and validates it. It then either closes with DialogResult.OK or performs the task at
 * once, keeps the dialog open and shows any failure in a message box.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using FOG.Interfaces;
using FOG.License.Gui;

namespace FOG.License
{
    // Dialog for LicenseChecker selection and its current license status overview
    public partial class LicenseFileManager : Form
    {
        private IMultilocationLicenseChecker m_currentLicenseChecker;

        public LicenseFileManager()
        {
            // Set before InitializeComponent so the resources applied there load for the current
            // culture. This changes the calling thread's UI culture, not only this form's.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            InitializeComponent();
        }

        public IMultilocationLicenseChecker[] LicenseCheckers  {set; get;}

        public IMultilocationLicenseChecker CurrentLicenseChecker
        {
            // The getter reads the combo selection, while the setter only stores a preselection
            // for FillEngineTypes, so reading returns the selection rather than the value just
            // set.
            get { return (IMultilocationLicenseChecker)(cmbEngineTypes.SelectedItem); }
            set { m_currentLicenseChecker = value; }
        }

        public ILicensingTask Task { get; private set; }

        private void FillEngineTypes()
        {
            // A null or empty LicenseCheckers leaves the combo without items, which disables it.
            // OK then reports that no license target was specified.
            cmbEngineTypes.DataSource = LicenseCheckers;
            // Items are shown by their Caption property.
            cmbEngineTypes.DisplayMember = "Caption";
            if (cmbEngineTypes.Items.Count > 0)
            {
                cmbEngineTypes.Enabled = true;
                if (m_currentLicenseChecker != null)
                {
                    cmbEngineTypes.SelectedItem = m_currentLicenseChecker;
                }
                else
                {
                    cmbEngineTypes.SelectedIndex = 0;
                }
            }
            else
            {
                cmbEngineTypes.Enabled = false;
            }
        }

        #region Form and Form children event handlers

        private void LicenseFileManager_Load(object sender, EventArgs e)
        {
            FillEngineTypes();
            // Called explicitly so the control receives the current checker whether or not binding
            // raised the event.
            cmbEngineTypes_SelectedIndexChanged(cmbEngineTypes, EventArgs.Empty);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The outer catch handles only a LicenseException, for example from creating the
                // task. Exceptions from Validate or Perform are caught by the inner catch.
                if(CurrentLicenseChecker == null) 
                { 
                    MessageBox.Show(this, Properties.Resources.NO_LICENSE_TARGET_SPECIFIED,
                        Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // A null task does nothing and the dialog stays open.
                Task = ctrlMultilicenseViewer.CreateSelectedTask();

                if (Task != null)
                {
                    try
                    {
                        Task.Validate();
                        // Tasks that do not keep the dialog open are validated but not performed
                        // here; they remain available through Task after the dialog closes with
                        // OK.
                        if (Task.KeepsDialogOpened == false)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            // Tasks that keep the dialog open run immediately. Success shows
                            // nothing and leaves the dialog open for another action.
                            ITaskResult result = Task.Perform();
                            if (result.IsSuccessful == false)
                            {
                                MessageBox.Show(this, result.Message, Properties.Resources.ERROR, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, Properties.Resources.ERROR,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (LicenseException licException)
            {
                MessageBox.Show(this, licException.Message, Properties.Resources.ERROR, 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private LicenseLocation LicenseLocation
        {
            get { return ctrlMultilicenseViewer.LicenseLocation; }
        }

        private void cmbEngineTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The control reconfigures its radio buttons and child panels for the new checker and
            // ignores a null selection.
            ctrlMultilicenseViewer.CurrentLicenseChecker = CurrentLicenseChecker;
        }
        #endregion
    }
}
