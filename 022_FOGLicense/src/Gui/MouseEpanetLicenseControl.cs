/*
 * User control that switches between a single-user and a concurrent-user license panel with two
 * radio buttons. Setting CurrentLicenseChecker enables only the radio buttons for locations the
 * checker handles, forces the selection when just one is handled, and gives each child panel the
 * checker for its location through the indexer. The checked radio button then decides which panel
 * is visible, what LicenseLocation reports and which panel builds the task in CreateSelectedTask.
 */
using System;
using System.Windows.Forms;

namespace FOG.License.Gui
{
    // Es soll zwischen Singleuse und konkurrentem Lizenzmodus umgeschaltet werden können.
    public partial class MouseEpanetLicenseControl : UserControl
    {
        private IMultilocationLicenseChecker m_currentLicenseChecker;

        public MouseEpanetLicenseControl()
        {
            InitializeComponent();
            // The designer checks rbLocalLicense before attaching its CheckedChanged handler, so
            // panel visibility must be synced here once.
            UpdateLicenseLocationAssociatedControls();
        }

        public IMultilocationLicenseChecker CurrentLicenseChecker
        {
            get { return m_currentLicenseChecker; }
            set
            {
                m_currentLicenseChecker = value;
                OnLicenseCheckerChanged();
            }
        }

        private void OnLicenseCheckerChanged()
        {
            // A null checker leaves the radio buttons and panels as they are.
            if (CurrentLicenseChecker != null)
            {
                bool isSingleUseHandled = CurrentLicenseChecker.HandlesLicenseLocation(LicenseLocation.LocalSingleUse);
                bool isNetworkHandled = CurrentLicenseChecker.HandlesLicenseLocation(LicenseLocation.NetworkConcurrent);
                rbLocalLicense.Enabled = isSingleUseHandled;
                rbConcurrentLicense.Enabled = isNetworkHandled;

                // Exactly one handled location becomes the forced selection. When both are
                // handled, the current choice stays.
                if (isSingleUseHandled && !isNetworkHandled)
                {
                    rbLocalLicense.Checked = true;
                }
                else if (!isSingleUseHandled && isNetworkHandled)
                {
                    rbConcurrentLicense.Checked = true;
                }
                else if (!isSingleUseHandled && !isNetworkHandled)
                {
                    // Neither location is handled: both panels are disabled and local is selected.
                    singleUserLicenseControl.Enabled = concurrentUserLicenseControl.Enabled = false;
                    rbLocalLicense.Checked = true;
                }
          
                // Runs after the forced selection and can still override it with the checker's
                // ActiveLicenseLocation.
                AssignCurrentLicenseCheckerToControls();
            }
        }

        private void AssignCurrentLicenseCheckerToControls()
        {
            singleUserLicenseControl.CurrentLicenseChecker = CurrentLicenseChecker[LicenseLocation.LocalSingleUse];
            concurrentUserLicenseControl.CurrentLicenseChecker = CurrentLicenseChecker[LicenseLocation.NetworkConcurrent];
            // Example: active location NetworkConcurrent while local is checked sets
            // rbLocalLicense.Checked to false, so LicenseLocation then reports NetworkConcurrent.
            bool isSingleUserChecker = CurrentLicenseChecker.ActiveLicenseLocation == LicenseLocation.LocalSingleUse;

            if ((isSingleUserChecker && !rbLocalLicense.Checked) || (!isSingleUserChecker && rbLocalLicense.Checked))
            {
                rbLocalLicense.Checked = isSingleUserChecker;
            }
        }

        public ILicensingTask CreateSelectedTask()
        {
            if (LicenseLocation == LicenseLocation.LocalSingleUse)
            {
                return singleUserLicenseControl.CreateSelectedTask();
            }
            else
            {
                return concurrentUserLicenseControl.CreateSelectedTask();
            }
        }

        public LicenseLocation LicenseLocation
        {
            // Depends on rbLocalLicense alone: anything other than local checked counts as
            // NetworkConcurrent.
            get { return rbLocalLicense.Checked ? LicenseLocation.LocalSingleUse : LicenseLocation.NetworkConcurrent; }
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch fires it twice (one uncheck, one
        /// check). The update only copies state, so repeating it is harmless.
        /// </summary>
        private void LicenseLocationOption_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLicenseLocationAssociatedControls();
        }

        private void UpdateLicenseLocationAssociatedControls()
        {
            singleUserLicenseControl.Visible = rbLocalLicense.Checked;
            concurrentUserLicenseControl.Visible = rbConcurrentLicense.Checked;
        }
    }
}
