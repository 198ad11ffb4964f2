/*
 * Hands out disposable license tokens per module, ends all license sessions, and shows license
 * details in a viewer window.
 */
using FOG.Interfaces;
using System.Windows.Forms;

namespace FOG.License
{
    public interface ILicenseChecker
    {

        ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType);
        void TerminateAllLicenseSession();

        void ShowLicenseViewer(IWin32Window parentWindow);
        string GetLicenseVersion();
    }
}
