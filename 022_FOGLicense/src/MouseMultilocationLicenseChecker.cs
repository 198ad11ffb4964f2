/*
 * Sets up local single-use license checking with a MouseIndividualLicenseChecker and a file
 * locator. Licenses are activated through a LicenseFileManager dialog that is limited to this
 * checker.
 */
using System.Windows.Forms;
using FOG.License.LicensingTasks;
using FOG.License.Properties;

namespace FOG.License
{
    public class MouseMultilocationLicenseChecker : MultilocationLicenseChecker
    {
        public MouseMultilocationLicenseChecker()
        {
            Caption = Resources.MODULE_MOUSE_EPANET;

            ActiveLicenseLocation = LicenseLocation.LocalSingleUse;

            SetLicenseChecker(new Checkers.MouseIndividualLicenseChecker());

            LicenseFileLocator = new MouseLicenseFileLocator();
        }

        public override void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        {
            LicenseFileManager licenseManager = new LicenseFileManager
            {
                LicenseCheckers = new IMultilocationLicenseChecker[] { this },
                CurrentLicenseChecker = this
            };

            // A task runs only after OK and only when the dialog produced one; Cancel or a missing
            // task does nothing.
            if (licenseManager.ShowDialog(parentWindow) == DialogResult.OK && licenseManager.Task != null)
            {
                ITaskResult taskResult = licenseManager.Task.Perform();
                // An empty message shows no box. Otherwise the icon reflects IsSuccessful:
                // information on success and warning on failure.
                if (!string.IsNullOrEmpty(taskResult.Message))
                {
                    MessageBox.Show(parentWindow, taskResult.Message, string.Empty,
                                    MessageBoxButtons.OK, taskResult.IsSuccessful ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
                }
            }
        }
    }
}
