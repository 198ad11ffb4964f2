/*
 * Contract for a checker that takes a language and a license file, then hands out disposable
 * license tokens.
 */
using FOG.Interfaces;

namespace FOG.License
{
    public interface ISimpleModuleLicenseChecker
    {
        void Initialize(LicenseLanguage language, string licenseFilePath);

        string LicenseFilePath
        {
            get;
        }

        ILicenseToken RequestDisposableLicense();
        void TerminateAllLicenseSession();
    }
}
