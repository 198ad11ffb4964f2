/*
 * Groups individual checkers, one per license location, behind a single managing checker; the
 * indexer returns the checker for a location, and one of them is exposed as active.
 */
using FOG.Interfaces;

namespace FOG.License
{
    public interface IMultilocationLicenseChecker : ILocationDependentLicenseChecker,
                                                    IManagingLicenseChecker
    {

        LicenseLocation ActiveLicenseLocation { get; }

        IIndividualLicenseChecker ActiveLicenseChecker { get; }
        IIndividualLicenseChecker this[LicenseLocation location] { get; }

        string DefaultLocalLicenseFileName { get; }

        string Caption { get; }
    }
}
