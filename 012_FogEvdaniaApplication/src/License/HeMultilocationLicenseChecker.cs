/*
 * License checker that works through one machine-location HeIndividualLicenseChecker and finds the
 * license file with the given locator. Activation starts an external license assistant from the
 * locator's path and passes the license reading key as its argument. It then waits in 500 ms steps
 * until the assistant has finished and handles any change of license location afterwards. The
 * locator must implement ILicenseAssistantProvider and the default checker must be a
 * BaseIndividualLicenseChecker, since both are cast without checks.
 */
namespace Fog.Evdania.Application.License {

    using System;
    using System.Diagnostics;
    using System.Threading;
    using FOG.Interfaces;
    using FOG.License;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    internal sealed class HeMultilocationLicenseChecker : MultilocationLicenseChecker {
        #region Constructors



        /// <summary>
        /// Set by the Exited handler; reset at the start of every activation.
        /// </summary>
        private bool m_licenseAssistantFinished = false;



        public HeMultilocationLicenseChecker(LicenseFileLocator licenseFileLocator) {
            Caption = Properties.Resources.MODULE_HYSTEM_EXTRAN;

            ActiveLicenseLocation = LicenseLocation.Machine;
            SetLicenseChecker(new HeIndividualLicenseChecker());

            LicenseFileLocator = licenseFileLocator;
        }

        #endregion
               
        public override void ShowLicenseFileActivationDialog(IWin32Window parentWindow) {
            // Reset so that a finished earlier run does not end this wait early.
            m_licenseAssistantFinished = false;
             // Get LicenseAssistant's properties.
            var licenseAssistantProvider = (ILicenseAssistantProvider)LicenseFileLocator;
            var licenseChecker = (BaseIndividualLicenseChecker)DefaultLicenseChecker;
            BaseIndividualLicenseChecker.LicenseFileReadingParameters readingParameters =
                licenseChecker.PrepareLicenseReadingParameters();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.CreateNoWindow = false;
            processStartInfo.FileName = licenseAssistantProvider.LicenseAssistantLocation;
            processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            processStartInfo.WorkingDirectory = LicenseFileLocator.DefaultLicenseDirectoryPath;
            processStartInfo.UseShellExecute = false;
            // The key is turned into a string for the command line, and the pointer is released
            // right after the conversion.
            IntPtr ptrKey = readingParameters.CreatePointerToReadKey();
            processStartInfo.Arguments = string.Format("{0}", Marshal.PtrToStringBSTR(ptrKey));
            readingParameters.ReleasePointerToReadKey(ptrKey);
            Process process = Process.Start(processStartInfo);
            // The wait below ends on whichever comes first, this flag or HasExited.
            process.Exited += OnLicenseAssistantExited;

            // Wait till license assistant finishes transactions.
            while (!m_licenseAssistantFinished && !process.HasExited) Thread.Sleep(500);

            // Runs only after the assistant has finished, so any location it wrote can be picked
            // up.
            HandleLicenseLocationChanges();
        }



        private void OnLicenseAssistantExited(object sender, EventArgs e)
        {
            m_licenseAssistantFinished = true;
        }
    }
}
