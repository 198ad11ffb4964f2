/*
 * Hands license activation for the HE product to an external license assistant program. The
 * constructor sets up local single-use checking with an HE individual checker and a file locator.
 * ShowLicenseFileActivationDialog passes that checker's read key to the assistant on its command
 * line. It then blocks the calling thread until the assistant ends, and finally lets the base
 * class pick up any change of license location.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FOG.License.Properties;
using Parameters = FOG.License.BaseIndividualLicenseChecker.LicenseFileReadingParameters;

namespace FOG.License.Checkers
{
    public class HeMultilocationLicenseChecker : MultilocationLicenseChecker
    {
        public HeMultilocationLicenseChecker()
        {
            Caption = Resources.MODULE_HYSTEM_EXTRAN;

            ActiveLicenseLocation = LicenseLocation.LocalSingleUse;

            SetLicenseChecker(new HeIndividualLicenseChecker());

            LicenseFileLocator = new HeLicenseFileLocator();
        }

        public override void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        {
            // Reset so that a flag left over from an earlier run does not end the wait below at
            // once.
            m_licenseAssistantFinished = false;
            HeLicenseFileLocator locator = (HeLicenseFileLocator) LicenseFileLocator;
            Parameters parameters = ((BaseIndividualLicenseChecker) DefaultLicenseChecker).PrepareLicenseReadingParameters();
            var startInfo = new ProcessStartInfo
                                {
                                    CreateNoWindow = false,
                                    FileName = locator.LicenseAssistantLocation,
                                    WindowStyle = ProcessWindowStyle.Normal,
                                    WorkingDirectory = LicenseFileLocator.DefaultLicenseDirectoryPath,
                                    
                                };
            // With UseShellExecute false, the assistant is started directly as an executable, and
            // WorkingDirectory becomes its working folder.
            startInfo.UseShellExecute = false;
            IntPtr ptr = parameters.CreatePointerToReadKey();
            // The key is copied into a managed string before the BSTR pointer is released, so the
            // argument does not depend on freed memory.
            startInfo.Arguments = string.Format("{0}", Marshal.PtrToStringBSTR(ptr));
            parameters.ReleasePointerToReadKey(ptr);
            Process process = Process.Start(startInfo);

            if (process != null)
            {
                process.Exited += OnLicenseAssistantExited;
                // Polls every 500 ms. The loop ends when the Exited handler has set the flag or
                // the process reports HasExited.
                while (!m_licenseAssistantFinished && !process.HasExited)
                {
                    Thread.Sleep(500);
                }
            }
            // Runs even when Process.Start returned null, so location changes are handled whether
            // or not the assistant started.
            HandleLicenseLocationChanges();
        }

        private void OnLicenseAssistantExited(object sender, EventArgs e)
        {
            m_licenseAssistantFinished = true;
        }

        private bool m_licenseAssistantFinished;
    }
}
