using FOG.Interfaces;
using FOG.License;

namespace Fog.Application
{
    /// <summary>
    /// This is the abstract class for application-level licensing
    /// </summary>
    public abstract class FogApplicationLicensing : IFogApplicationLicensing<IManagingLicenseChecker>
    {
        #region Fields

        /// <summary>
        /// This is the extension, which is current owner of this licensing class
        /// </summary>
        protected readonly IFogApplication m_ownerApplication;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="ownerApplication">Main extension that owns the instance of <see cref="IFogApplicationLicensing"/></param>
        protected FogApplicationLicensing(IFogApplication ownerApplication)
        {
            // No null check is made; derived classes receive the owner exactly as passed.
            m_ownerApplication = ownerApplication;
        }

        #endregion
        /// <summary>
        /// Derived classes decide how license checks are made; the base only keeps the owner
        /// application for them.
        /// </summary>
        public abstract IManagingLicenseChecker CreateLicenseChecker();
    }
}
