/*
 * Exposes one individual license checker through the multi-location, managing and general license
 * checker interfaces, with a LicenseFileLocator deciding which license file it reads. Initialize
 * readies the locator and then initialises the checker with the locator's path; later calls
 * compare or reload that path when the location changes. License requests, the viewer and session
 * termination are all forwarded to that one checker. SetLicenseChecker must be called first,
 * because the forwarding members dereference it without a null check.
 */
using System;
using System.Windows.Forms;
using LicProtector;
using FOG.Interfaces;
using FOG.License.Properties;
using FOG.License.Checkers;
namespace FOG.License
{
    public abstract class MultilocationLicenseChecker : IMultilocationLicenseChecker, ILocationDependentLicenseChecker, IManagingLicenseChecker, ILicenseChecker
    {
        #region Public methods

        /// <summary>
        /// Returns false when no checker is set yet, which makes the location indexer return null.
        /// </summary>
        public bool HandlesLicenseLocation(LicenseLocation location)
        {
            return m_licenseChecker != null && m_licenseChecker.HandlesLicenseLocation(location);
        }

        #endregion

        #region Properties

        public LicenseFileLocator LicenseFileLocator { get; set; }
        #endregion
        
        #region Methods used to read license file and detect changes
        /// <summary>
        /// The locator is initialised first so that its LicenseFilePath is available to the
        /// checker.
        /// </summary>
        public void Initialize(LicenseLanguage language)
        {
            LicenseFileLocator.Initialize();
            DefaultLicenseChecker.Initialize(language, LicenseFileLocator.LicenseFilePath);
        }

        public void UpdateLicenseFile(LicenseLanguage language)
        {
            string pathToLicense = LicenseFileLocator.LicenseFilePath;
            // An unchanged path leaves the open file and any running sessions untouched.
            if (pathToLicense == DefaultLicenseChecker.LicenseFilePath)
                return;

            // Existing sessions are ended before the checker re-reads the new file with the given
            // language.
            DefaultLicenseChecker.TerminateAllLicenseSession();
            DefaultLicenseChecker.Initialize(language, pathToLicense);
        }


        /// <summary>
        /// Returns active license location - based on license file locator settings
        /// </summary>
        public LicenseLocation ActiveLicenseLocation
        {
            get;
            protected set;
        }
        #endregion
        #region Configuration of the Network dialog that is shown on demand(if license file is not found)
        /// <summary>
        /// Caption of the license classifier dialog
        /// </summary>
        public string Caption
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reloads the file only when the locator reports that the current license location has
        /// changed.
        /// </summary>
        protected void HandleLicenseLocationChanges()
        {
            if (LicenseFileLocator.UpdateCurrentLicenseLocation())
                UpdateToNewLicenseLocation();
        }

        public void UpdateToNewLicenseLocation()
        {
            // Unlike UpdateLicenseFile, this does not compare paths; it ends all sessions and
            // reopens the file unconditionally.
            DefaultLicenseChecker.ChangeLicenseFile(LicenseFileLocator.LicenseFilePath);
        }
        #endregion

        protected void SetLicenseChecker(IIndividualLicenseChecker licenseChecker)
        {
            this.m_licenseChecker = licenseChecker;
        }
        /// <summary>
        /// Returns the single checker when it handles the location, and null otherwise.
        /// </summary>
        public IIndividualLicenseChecker this[LicenseLocation location]
        {
            get 
            {
                if (!HandlesLicenseLocation(location))
                    return null;
                return m_licenseChecker;
            }
        }
        #region Methods to get access to derived classes
        ///<summary>
        /// This property returns license proxy dedicated for location from license file: use it for license initialization!
        ///</summary>
        protected IIndividualLicenseChecker DefaultLicenseChecker
        {
            get
            {
                return m_licenseChecker;
            }
        }

        public IIndividualLicenseChecker ActiveLicenseChecker
        {
            get
            {
                return m_licenseChecker;
            }
        }
        #endregion

        #region Methods to implement ILicenseChecker
        public string GetLicenseVersion()
        {
            return DefaultLicenseChecker.GetLicenseVersion();
        }
        public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType)
        {
            return ActiveLicenseChecker.RequestDisposableLicense(moduleType);
        }
        public void TerminateAllLicenseSession()
        {
            ActiveLicenseChecker.TerminateAllLicenseSession();
        }
        #endregion
        #region Method to implement ILicenseCheckerManager

        public virtual void ShowLicenseViewer(IWin32Window parentWindow)
        {
            ActiveLicenseChecker.ShowLicenseViewer(parentWindow);
        }

        public virtual void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        { }
        #endregion
        #region Methods and properties to implement ILocationDependentLicenseChecker
        public bool HandlesModuleType(LicenseModuleType moduleType)
        {
            return ActiveLicenseChecker.HandlesModuleType(moduleType);
        }

        #endregion

        private IIndividualLicenseChecker m_licenseChecker;
        #region referenced methods from LocalLicenseChecker

        public string DefaultLocalLicenseFileName
        {
            get { return LicenseFileLocator.LicenseFileName; }
        }

        #endregion
    }
    /// <summary>
    /// This exception is thrown when module requested has time limited license and no demo licenses are allowed
    /// </summary>
    public class DemoLicenseException : Exception
    {
        public DemoLicenseException(string message) : base(message) { }
    }
}
