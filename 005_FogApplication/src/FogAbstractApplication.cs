/*
 * Holds the application's state through the extension and logon life cycle: the environment is
 * registered, the extension is attached on initialization, and a session is created on logon and
 * disposed on logoff. ProjectRepository and ConfigurationManager are read through the attached
 * extension, so they only work between OnExtensionInitializing and OnExtensionShutdown. Shutdown
 * ends any open session before it detaches the extension. Derived classes fill Description,
 * Version and Licensing, and may replace SettingsFilter or override CreateApplicationSession.
 */
using System;
using Fog.Application.Session;
using Fog.Application.Settings;
using FOG.Interfaces;

namespace Fog.Application
{
    /// <summary>
    /// This abstract class defines the basic of executable application
    /// </summary>
    public abstract class FogAbstractApplication : IFogApplication, IFogExtensionLink, IFogApplicationLifeCycle
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        protected FogAbstractApplication()
        {
            // The default filter's FilterProjectSettings has an empty body, so the settings list
            // passes through unchanged until a derived class assigns another filter.
            SettingsFilter = new FogConformalSettingsFilter();
        }

        #endregion

        #region Properties

        public IFogApplicationDescription Description { get; protected set; }

        public IFogExtensionEnvironment ExtensionEnvironment { get; private set; }

        public IFogApplicationVersion Version { get; protected set; }

        public ICalveNiaSettingsFilter SettingsFilter { get; protected set; }

        public IFogApplicationLicensing Licensing { get; protected set; }

        public IFogExtension FogExtension { get; private set; }

        /// <summary>
        /// Current Fog repository
        /// </summary>
        protected ICalveNiaRepository ProjectRepository
        {
            // Reading this before OnExtensionInitializing or after OnExtensionShutdown throws
            // NullReferenceException, because FogExtension is null then.
            get { return FogExtension.ProjectRepository; }
        }

        /// <summary>
        /// Current Fog configuration manager
        /// </summary>
        protected IFogConfigurationManager ConfigurationManager
        {
            get { return FogExtension.ConfigurationManager; }
        }

        #endregion

        #region Public Methods

        public void RegisterExtensionEnvironment(IFogExtensionEnvironment extensionEnvironment)
        {
            if (extensionEnvironment == null)
            {
                throw new ArgumentNullException("extensionEnvironment");
            }

            this.ExtensionEnvironment = extensionEnvironment;
        }

        public void OnExtensionInitializing(IFogExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            this.FogExtension = extension;
        }

        public void OnExtensionShutdown()
        {
            // The session is disposed while the extension is still attached; the null check is
            // needed because OnLogoff throws when no session exists.
            if (this.Session != null)
            {
                this.OnLogoff();
            }

            this.FogExtension = null;
        }

        public void OnLogon()
        {
            if (this.Session != null)
            {
                // Only one session can be open at a time, so a second logon without a logoff is
                // rejected and the open session is kept.
                throw new InvalidOperationException("Session is already initialized");
            }

            this.Session = this.CreateApplicationSession();
        }

        public void OnLogoff()
        {
            if (this.Session == null)
            {
                throw new InvalidOperationException("No session is initialized");
            }

            // Disposing the session disposes its workflow triggers; clearing the reference
            // afterwards lets the next OnLogon create a new session.
            this.Session.Dispose();
            this.Session = null;
        }

        public abstract void ShowAbout();

        #endregion

        protected virtual FogApplicationSession CreateApplicationSession()
        {
            // Built from the current FogExtension; if this runs before OnExtensionInitializing,
            // the session constructor throws ArgumentNullException.
            return new FogApplicationSession(FogExtension);
        }
        
        #region IFogApplicationLifeCycle Implementation

        /// <summary>
        /// Current opened application session
        /// </summary>
        public IFogApplicationSession Session { get; private set; }

        #endregion
    }
}
