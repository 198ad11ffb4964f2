using FOG.Interfaces;
using FOG.License;
using Fog.Application;
using Fog.Evdania.Application.License;

namespace Fog.Evdania.Application.License
{
    /// <summary>
    /// Provides default implementation of IFogApplicationLicensing to EvdaniaApplication
    /// </summary>
    internal sealed class EvdaniaApplicationLicensing : FogApplicationLicensing
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ownerApplication">Fog application that owns this licensing service.</param>
        public EvdaniaApplicationLicensing(IFogApplication ownerApplication)
            :base(ownerApplication)
        {
        }

        /// <summary>
        /// Creates and initializes license checker that is used by this Licensing service.
        /// </summary>
        /// <returns>License checker that was created and initialized.</returns>
        public override IManagingLicenseChecker CreateLicenseChecker()
        {
            // The locator uses the application description for its data subpath and registry key.
            return new HeMultilocationLicenseChecker(new EvdaniaLicenseFileLocator(m_ownerApplication.Description));
        }
    }
}
