/*
 * A license checker set up with a language that can refresh its license file and show an
 * activation dialog.
 */
using System.Windows.Forms;

namespace FOG.License
{
    public interface IManagingLicenseChecker : ILicenseChecker
    {
        void Initialize(LicenseLanguage language);
        void UpdateLicenseFile(LicenseLanguage language);
        void ShowLicenseFileActivationDialog(IWin32Window parentWindow);
    }
}
