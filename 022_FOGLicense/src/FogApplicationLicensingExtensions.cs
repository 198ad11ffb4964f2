using FOG.Interfaces;

namespace FOG.License
{
    /// <summary>
    /// The licence checker of an application's licensing: FOG.Interfaces builds before this
    /// assembly, so its IFogApplicationLicensing names the checker type through its typed form.
    /// </summary>
    public static class FogApplicationLicensingExtensions
    {
        public static IManagingLicenseChecker CreateLicenseChecker(this IFogApplicationLicensing licensing)
        {
            return ((IFogApplicationLicensing<IManagingLicenseChecker>)licensing).CreateLicenseChecker();
        }
    }
}
