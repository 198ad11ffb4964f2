/*
 * Combines checking and activation for one license file, which Initialize sets along with a
 * language and ChangeLicenseFile later replaces.
 */
namespace FOG.License
{
    public interface IIndividualLicenseChecker : ILocationDependentLicenseChecker, ILicenseChecker, ILicenseActivator
    {

        void Initialize(LicenseLanguage language, string licenseFilePath);
        void ChangeLicenseFile(string licenseFilePath);

        LicenseLocation LicenseLocation { get; }
        string LicenseFilePath { get; }

    }
}
