/*
 * A license checker that states which license locations and module types it can serve.
 */
using FOG.Interfaces;

namespace FOG.License
{
    public interface ILocationDependentLicenseChecker : ILicenseChecker
    {
        bool HandlesLicenseLocation(LicenseLocation location);
        bool HandlesModuleType(LicenseModuleType moduleType);
    }
}
