/*
 * Runs the product as an ArcGIS extension. The constructor builds the application object and a
 * proxy that licenses nothing. Startup then builds, in this order, the editor context, the
 * configuration, button, repository and settings managers, the visualizer, the document event
 * wiring, the real license proxy, the help factory and the profile manager, and only a full pass
 * marks the extension initialized. The State property ties enabling to the license and runs the
 * subclass's UI initializer. Document events pass the same license check before reaching the
 * project repository. Shutdown disposes the license proxy, editor and event wiring and drops the
 * managers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Editor;
using Fog.Application;
using FOG.Common;
using FOG.Common.ArcGisSystem.Events;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Project;
using FOG.Project.ProjectCore;
using FOG.Project.ProjectCore.Events;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.Settings.Manager;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.License;

namespace Fog.Extension
{
    /// <summary>
    /// FogExtension is an arcgis extension.  
    /// The extension will be loaded automatically by ArcGIS.
    /// </summary>
    public abstract class FogExtension : IExtension, IExtensionConfig, IPersistVariant, IFogExtension
    {
        #region Extension fields
        private IFogButtonManager m_buttonManager;
        private ICalveNiaRepository m_projectRepository;
        private IFogConfigurationManager m_configurationManager;
        private IApplication m_application;
        /// <summary>
        /// True while Startup runs and after the State setter enables the extension; ProfileManager
        /// and Options return null whenever it is false.
        /// </summary>
        private bool m_enabled;
        /// <summary>
        /// Set only at the very end of a Startup in which every step succeeded; while false, State
        /// reads as disabled and the setter does no UI work.
        /// </summary>
        private bool m_initialized;
        private IFogVisualizer m_visualizer;
        private IFogSettingsManager m_defaultSettingsManager;
        private IFogProfileManager m_profileManager;
        private FogExtensionEvents m_extensionEvents;
        private FogArcMapUiInitializer m_arcMapUiInitializer;
        private ILicenseProxy m_license;
        /// <summary>
        /// Last value stored by the State setter, forced to unavailable when no license module is
        /// allowed; only visible through State once initialization has finished.
        /// </summary>
        private esriExtensionState m_extState = esriExtensionState.esriESDisabled;
        #endregion

        /// <summary>
        /// Gets the extension's name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Creates arc map ui initializer
        /// </summary>
        protected abstract FogArcMapUiInitializer CreateArcMapUiInitializer();

        #region Constructor
        /// <summary>
        /// A failing application factory leaves FogApplication null, which Startup later reports as
        /// a validation warning instead of building anything.
        /// </summary>
        protected FogExtension()
            {
                try
                {
                    // Starts with the proxy that licenses nothing, so License can be read safely
                    // before Startup installs the real one.
                    License = new LicenseRejectProxy();
                    FogApplicationFactory fogApplicationFactory = new FogApplicationFactory();
                    FogApplication = fogApplicationFactory.CreateApplication();
                    FOGLogger.Log("Extension object is created", ActiveLoggerFlags.Extension);
                }
                catch (FogApplicationLoadingException e)
                {
                    // Loading failures get a message box with no owner window, because no ArcGIS
                    // application has been handed over yet; any other exception is only traced.
                    CommonUtils.ShowErrorMessage(null, e.Message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
            }
        #endregion

        #region Startup
        /// <summary>
        /// Called by ArcGIS with the application object as initialization data. Steps run in
        /// dependency order: the configuration manager comes before the button manager, repository
        /// and license proxy, and the repository comes before the help factory. A validation
        /// failure shows only its message; any other failure shows the full exception text and
        /// clears m_initialized, so State keeps reporting disabled.
        /// </summary>
        public void Startup(ref object initializationData)
        {
            //Exception saving state
            bool fOldEnabled = m_enabled;
            // Forced true so ProfileManager and Options return their managers rather than null
            // while startup code runs; the finally block restores the previous value.
            m_enabled = true;

            try
            {
                // The UI culture is set before any resource string below is read, so messages and
                // exception texts use that culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
                FOGLogger.Log("Extension has been initialized", ActiveLoggerFlags.Extension);

                //Gets the application
                m_application = (IApplication) initializationData;

                // Initialize project start event factory and project update factory
                InitializeLegacyDataSupport();

                // Gets the FogApplication definition from the resources
                if (null == FogApplication)
                {
                    throw new FogValidationException(Resources.CAN_T_FIND_APPLICATION_DEFINITION);
                }

                //Gets the editor using FindExtensionByName
                try
                {
                    // If the editor lookup or the editing context fails, Editor becomes null and
                    // startup continues; Shutdown checks for null before disposing it.
                    IEditor editor = (IEditor)m_application.FindExtensionByName("ESRI Object Editor");
                    Editor = new CalveNiaEditingContext(editor, this);

                }
                catch (Exception err)
                {
                    Editor = null;
                }

                FOGLogger.Log("Extension got the application and editor", ActiveLoggerFlags.Extension);

                //Initialize configuration manager
                try
                {
                    // Each manager failure from here on is wrapped with the application name and a
                    // resource message and rethrown into the general catch, which shows the text
                    // and leaves the extension uninitialized.
                    m_configurationManager = new FogConfigurationManager(this);
                }
                catch (Exception err)
                {
                    throw new Exception(ApplicationDescription.ApplicationName + " " + Resources.ERROR_CANT_INITIALIZE_CONFIG, err);
                }
                FOGLogger.Log("Extension configuration is in order", ActiveLoggerFlags.Extension);

                //Load the configuration settings
                try
                {
                    m_configurationManager.LoadXmlConfiguration();
                }
                catch (Exception err)
                {
                    throw new Exception(ApplicationDescription.ApplicationName + " " + Resources.ERROR_CANT_READ_CONFIG_XML, err);
                }
                FOGLogger.Log("Extension XMLs are loaded", ActiveLoggerFlags.Extension);

                //Initializes the button manager
                try
                {
                    m_buttonManager = new FogButtonManager(m_configurationManager);
                }
                catch (Exception err)
                {
                    throw new Exception(ApplicationDescription.ApplicationName + " " + Resources.ERROR_CANT_READ_CONFIG_XML, err);
                }
                FOGLogger.Log("Extension button manager is up", ActiveLoggerFlags.Extension);

                //Initializes the project repository
                try
                {
                    // The repository reads from the configuration manager, so it can only be built
                    // after the XML configuration has loaded.
                    m_projectRepository = new CalveNiaRepository(m_configurationManager);
                }
                catch (Exception err)
                {
                    throw new Exception(ApplicationDescription.ApplicationName + " " + Resources.ERROR_CANT_READ_CONFIG_XML, err);
                }
                FOGLogger.Log("Project Repository created", ActiveLoggerFlags.Extension);

                // Initialize default settings manager
                try
                {
                    m_defaultSettingsManager = new FogSettingManager(this);
                }
                catch (Exception err)
                {
                }
                FOGLogger.Log("Setting manager is in order", ActiveLoggerFlags.Extension);

                //Create the visualizer
                if (m_application != null)
                {
                    // The visualizer needs the application window and event wiring needs the
                    // application, so both are skipped when no application was supplied.
                    m_visualizer = new FOGSimpleVisualizer(m_application.hWnd);
                    FOGLogger.Log("Visualizer is in order", ActiveLoggerFlags.Extension);

                    WireUpExtensionEvents();
                }

                //Initialize license proxy
                try
                {
                    // Replaces the reject proxy with one backed by the application's license
                    // checker; that proxy requests the core license token in its constructor.
                    License = new LicenseProxy(this, FogApplication.Licensing.CreateLicenseChecker());
                }
                catch (Exception e)
                {
                    throw new Exception(Resources.LICENSE_INITIALIZATION_EXCEPTION, e);
                }

                //Notify fog application
                ((IFogApplicationLifeCycle)FogApplication).OnExtensionInitializing(this);
                FogApplication.Version.CheckForApplicationUpdates();

                // The help factory takes the repository and configuration manager built above, so
                // it must come after both.
                HelpFactory = DefaultHelpFactory.Instantiate(m_projectRepository, m_configurationManager);

                //Initialize profile manager
                m_profileManager = new ProfileManager();
                m_profileManager.Initialize(this);

                // The subclass supplies the UI initializer. It is run later from the State setter
                // and from the document handlers, so it must exist before m_initialized becomes
                // true.
                m_arcMapUiInitializer = CreateArcMapUiInitializer();
                FOGLogger.Log("Document events are initialized", ActiveLoggerFlags.Extension);

                m_initialized = true;
            }
            catch (FogValidationException e)
            {
                //throw IDE's eyewash in the user's face
                if (m_application != null)
                {
                    // The warning is owned by the ArcMap window when an application is available;
                    // otherwise it has no owner.
                    CommonUtils.ShowWarningMessage(new FOG.Common.ApplicationContext(m_application).ApplicationWnd, e.Message);
                }
                else
                {
                    CommonUtils.ShowWarningMessage(null, e.Message);
                }
            }
                //catch trully fatal errors
            catch (Exception err)
            {
                //throw IDE's eyewash in the user's face
                if (m_application != null)
                {
                    CommonUtils.ShowWarningMessage(new FOG.Common.ApplicationContext(m_application).ApplicationWnd, err.ToString());
                }
                else
                {
                    CommonUtils.ShowWarningMessage(null, err.ToString());
                }
                m_initialized = false;
            }
            finally
            {
                // Runs on success and on failure alike, so m_enabled ends as it was before Startup
                // and only the State setter turns it on for good.
                m_enabled = fOldEnabled;
            }
        }

        /// <summary>
        /// Registers legacy factories for context events and project updates with their default
        /// providers, each bound to the ArcGIS application. This runs before the configuration
        /// manager and repository are built.
        /// </summary>
        private void InitializeLegacyDataSupport()
        {
            FogContextEventFactoryProvider.Default.InitializeEmitterFactory(new FogLegacyContextEventFactory(m_application));
            FogLegacyProjectUpdateFactoryProvider.Default.InitializeUpdaterFactory(new FogLegacyProjectUpdateFactory(m_application));
        }

        #endregion

        #region Shutdown
        /// <summary>
        /// Each teardown step has its own try block, so a failure is traced and the remaining steps
        /// still run. The license proxy is disposed, which releases its tokens and license
        /// sessions, and is then replaced by the reject proxy so later License reads still succeed
        /// and report nothing licensed.
        /// </summary>
        public void Shutdown()
        {
            FOGLogger.Log("Extension has been shut down", ActiveLoggerFlags.Extension);

            //Notify the FogApplication
            try
            {
                // FogApplication is null when the constructor's factory failed.
                if (null != FogApplication)
                {
                    ((IFogApplicationLifeCycle)FogApplication).OnExtensionShutdown();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }

            //Dispose license proxy
            try
            {
                if (License is IDisposable)
                {
                    ((IDisposable)License).Dispose();
                }
                License = new LicenseRejectProxy();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }

            try
            {
                // Editor is null when the editor lookup failed in Startup.
                if(Editor != null)
                    ((IDisposable)Editor).Dispose();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }

            try
            {
                UnwireExtensionEvents();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }

            //Release the button manager
            m_buttonManager = null;
            // The managers are released only by dropping references, so after Shutdown the
            // IFogExtension getters for them return null.
            m_configurationManager = null;
            m_defaultSettingsManager = null;
            m_profileManager = null;
            m_projectRepository = null;
            m_visualizer = null;
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return null; // doesn't resolve an assembly version
        }

        #endregion

        #region Events

        /// <summary>
        /// Creates the event holder for this extension and subscribes the three document handlers.
        /// UnwireExtensionEvents removes exactly these handlers before disposing the holder, so the
        /// two must stay in step.
        /// </summary>
        private void WireUpExtensionEvents()
        {
            m_extensionEvents = new FogExtensionEvents(this);
            m_extensionEvents.Initialize();

            IFogDocumentEvents externalDocumentEvents = m_extensionEvents.ExternalDocumentEvents;
            externalDocumentEvents.NewDocument += OnNewDocument;
            externalDocumentEvents.OpenDocument += OnOpenDocument;
            externalDocumentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
        }

        private void UnwireExtensionEvents()
        {
            // Returns early when wiring never happened, for example when Startup ran without an
            // application or failed before this point.
            if (null == m_extensionEvents)
            {
                return;
            }
            IFogDocumentEvents externalDocumentEvents = m_extensionEvents.ExternalDocumentEvents;
            if (null != externalDocumentEvents)
            {
                externalDocumentEvents.NewDocument -= OnNewDocument;
                externalDocumentEvents.OpenDocument -= OnOpenDocument;
                externalDocumentEvents.BeforeCloseDocument -= OnBeforeCloseDocument;
            }
            m_extensionEvents.Dispose();
            m_extensionEvents = null;
        }

        /// <summary>
        /// Performed when new document is created.
        /// </summary>
        private void OnNewDocument()
        {
            // If no license module is allowed, the extension is marked unavailable and the
            // repository is not told about the new document. Otherwise the UI initializer runs
            // only when State reads enabled, and the repository is notified in either case.
            bool licensedModuleFound = false;
            try
            {
                licensedModuleFound = License.IsProjectTypeLicensed(ProjectTypes.Any);
            }
            catch (Exception ex)
            {
            }
            if (!licensedModuleFound)
            {
                // Setting unavailable skips the license query in the setter. Once the extension is
                // initialized, it takes the disabling path: it clears the current tool, logs off
                // and refreshes the buttons.
                State = esriExtensionState.esriESUnavailable;
                return;
            }

            // Initialize the UIs needing reactions motivated document events
            if (State == esriExtensionState.esriESEnabled)
            {
                m_arcMapUiInitializer.Perform();
            }
            ((CalveNiaRepository) m_projectRepository).OnNewDocument();
        }

        /// <summary>
        /// Performed when existing document is opened.
        /// </summary>
        private void OnOpenDocument()
        {
            // Uses the same license check as OnNewDocument, then forwards to the repository's open
            // handler instead.
            bool licensedModuleFound = false;
            try
            {
                licensedModuleFound = License.IsProjectTypeLicensed(ProjectTypes.Any);
            }
            catch (Exception ex)
            {
            }
            if (!licensedModuleFound)
            {
                State = esriExtensionState.esriESUnavailable;
                return;
            }

            // Initialize the UIs needing reactions motivated document events
            if (State == esriExtensionState.esriESEnabled)
            {
                m_arcMapUiInitializer.Perform();
            }
            ((CalveNiaRepository) m_projectRepository).OnOpenDocument();
        }

        /// <summary>
        /// Performed when active document is about to be closed.
        /// Returns true if document is about to be closed, false if cancel notification was sent to document within FOG application.
        /// </summary>
        private bool OnBeforeCloseDocument()
        {
            // The repository decides; a false result tells ArcMap to cancel the close.
            return ((CalveNiaRepository) m_projectRepository).OnBeforeCloseDocument();
        }

        #endregion

        public string Description
        {
            get
            {
                return ApplicationDescription.ApplicationDescription;
            }
        }

        public string ProductName
        {
            get
            {
                return ApplicationDescription.ProductName;
            }
        }

        /// <summary>
        /// Gets or sets extension's status indicating if it is turned on or off.
        /// </summary>
        [XmlIgnore]
        public esriExtensionState State
        {
            // Reads as disabled until Startup has completed, whatever value was stored; after that
            // it returns the stored state.
            get
            {
                FOGLogger.Log("Extension state has been set", ActiveLoggerFlags.Extension);
                if (!m_initialized)
                {
                    return esriExtensionState.esriESDisabled;
                }
                return m_extState;
            }
            // Any request other than unavailable is checked against the license. If some module is
            // allowed, the requested value is stored; otherwise unavailable is stored. For
            // example, asking for enabled with nothing licensed stores unavailable and, once the
            // extension is initialized, runs the disabling path. Before initialization only the
            // stored value changes.
            set
            {
                try
                {
                    bool isSomeLicenseAvailable = false;
                    // For an unavailable request the license is not queried, so
                    // isSomeLicenseAvailable stays false and unavailable is stored.
                    if (value != esriExtensionState.esriESUnavailable) // watch Shutdown() called by Close()!
                    {
                        try
                        {
                            isSomeLicenseAvailable = License.IsProjectTypeLicensed(ProjectTypes.Any);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    m_extState = isSomeLicenseAvailable ? value : esriExtensionState.esriESUnavailable;

                    if (m_initialized)
                    {
                        // Only an enable request backed by a license takes this branch; disabled,
                        // unavailable and unlicensed enable requests all fall to the disabling
                        // path.
                        if (value == esriExtensionState.esriESEnabled && isSomeLicenseAvailable)
                        // user action - enable()
                        {
                            m_enabled = true;
                            // Initialize the UIs need because of user action
                            m_arcMapUiInitializer.Perform();
                        }
                        else // user action - disable, shutdown or some license error found
                        {
                            m_enabled = false;
                            // Clears ArcMap's current tool before logging off.
                            m_application.CurrentTool = null;
                            try
                            {
                                m_configurationManager.Logoff();
                                UpdateUiOnExtensionDisabling();
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // We are restoring the state, because logoff failed (settings file is read-only)
                                UpdateUiOnExtensionDisabling();
                                throw;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Brings the button enable states back in line through the button manager and hides the
        /// current project's longitudinal-section editor window. Each part is skipped when its
        /// manager or the project is missing.
        /// </summary>
        private void UpdateUiOnExtensionDisabling()
        {
            if (null != m_buttonManager)
            {
                m_buttonManager.SynchronizeButtonsEnableState();
            }
            if (null != m_projectRepository && null != m_projectRepository.CurrentProject)
            {
                m_projectRepository.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.Show(false);
            }
        }

        /// <summary>
        /// Reflects m_enabled, which Startup holds true only while it runs and the State setter
        /// sets on enable or disable.
        /// </summary>
        bool IFogExtension.Enabled
        {
            get
            {
                return m_enabled;
            }
        }

        /// <summary>
        /// The getter throws SecurityException unless the stored proxy derives from
        /// AnyLicenseProxy, and null fails that test too. The setter rejects any non-null value of
        /// another type. Because AnyLicenseProxy is a private nested class, only LicenseProxy and
        /// LicenseRejectProxy can be held.
        /// </summary>
        public ILicenseProxy License
        {
            get
            {
                if (!(m_license is AnyLicenseProxy))
                {
                    throw new System.Security.SecurityException("Current license checker is a forgery attempt");
                }
                return m_license;
            }
            private set
            {
                if (value != null && !(value is AnyLicenseProxy))
                {
                    throw new ArgumentOutOfRangeException("License can't be a custom implementation - one predefined ones can be used");
                }
                m_license = value;
            }
        }

        IApplication IFogExtension.Application
        {
            get
            {
                return m_application;
            }
        }
        /// <summary>
        /// Gets the extension's document events.
        /// </summary>
        public IFogDocumentEvents DocumentEvents
        {
            get
            {
                // Usable only after Startup wired the events with an application and before
                // Shutdown unwired them.
                return m_extensionEvents.ExternalDocumentEvents;
            }
        }

        public IFogActiveViewEvents ActiveViewEvents
        {
            get 
            {
                // Comes from the same event holder as DocumentEvents, so it has the same
                // availability window.
                return m_extensionEvents.ActiveViewEvents;
            }
        }

        public ICalveNiaEditingContext Editor { get; private set; }

        IFogButtonManager IFogExtension.ButtonManager
        {
            get
            {
                return m_buttonManager;
            }
        }

        IFogConfigurationManager IFogExtension.ConfigurationManager
        {
            get
            {
                return m_configurationManager;
            }
        }

        public IFogProfileManager ProfileManager
        {
            get
            {
                // Null while the extension is not enabled, including after a failed enable or a
                // disable through State.
                return (m_enabled) ? m_profileManager : null;
            }
        }

        ICalveNiaRepository IFogExtension.ProjectRepository
        {
            get
            {
                return m_projectRepository;
            }
        }


        public IFogVisualizer Visualizer
        {
            get
            {
                return m_visualizer;
            }
        }
        /// <summary>
        /// Gets the current project's settings manager. Return null if some error occurred.
        /// </summary>
        IFogSettingsManager IFogExtension.Options
        {
            // Returns the open project's settings manager and falls back to the default manager
            // when no project is open.
            get
            {
                if (m_enabled)
                {
                    if (null != m_projectRepository.CurrentProject)
                    {
                        return m_projectRepository.CurrentProject.SettingsManager;
                    }
                    else
                    {
                        return m_defaultSettingsManager;
                    }
                }
                return null;
            }
        }

        public IHelpFactory HelpFactory { get; private set; }

        public void ShowAbout()
        {
            FogApplication.ShowAbout();
        }

        public IFogApplicationDescription ApplicationDescription
        {
            get 
            {
                return FogApplication.Description;
            }
        }

        public IFogApplication FogApplication { get; private set; }

        #region ExtendedLicenseSupport

        /// <summary>
        /// Plain value holder returned by the status queries of both proxies.
        /// </summary>
        private class LicenseStatus : ILicenseStatus
        {
            public LicenseModuleType Module { get; set; }
            public FogLicenseType LicenseType { get; set; }
            public string LicenseDescription { get; set; }
        }

        /// <summary>
        /// Marker base type: License accepts only its subclasses, and the protected constructor
        /// keeps it from being created directly.
        /// </summary>
        private abstract class AnyLicenseProxy
        {
            protected AnyLicenseProxy()
            {
            }

        }

        /// <summary>
        /// Holds up to two tokens from the license checker: a core token that is always requested,
        /// and an exclusive token for a project's module when that module is not the core one. Each
        /// query maps the project type to a module through the extension's configuration manager,
        /// so that manager must exist while the proxy is in use.
        /// </summary>
        private class LicenseProxy : AnyLicenseProxy, ILicenseProxy, IDisposable
        {
            #region Constants

            /// <summary>
            /// Passed to the checker on initialization and again on every license file update.
            /// </summary>
            private const LicenseLanguage LANGUAGE = LicenseLanguage.CZ;

            #endregion

            #region Fields

            private readonly FogExtension m_extension;
            private readonly IManagingLicenseChecker m_licenseChecker;
            private ILicenseToken m_coreToken;
            private ILicenseToken m_exclusiveToken;

            #endregion

            #region Initialization, destruction

            public LicenseProxy(FogExtension extension, IManagingLicenseChecker licenseChecker)
            {
                m_extension = extension;
                m_licenseChecker = licenseChecker;
                // The checker is initialized before any token request; starting with the core
                // module means no exclusive token is held at first.
                m_licenseChecker.Initialize(LANGUAGE);
                InitializeTokens(LicenseModuleType.FogCore);
            }

            /// <summary>
            /// The core token is always requested; the exclusive token is requested only for a
            /// module other than the core one, so passing the core module leaves it untouched.
            /// </summary>
            private void InitializeTokens(LicenseModuleType exclusiveModuleType)
            {
                m_coreToken = m_licenseChecker.RequestDisposableLicense(LicenseModuleType.FogCore);
                if (LicenseModuleType.FogCore != exclusiveModuleType)
                {
                    m_exclusiveToken = m_licenseChecker.RequestDisposableLicense(exclusiveModuleType);
                }
            }

            private void FreeTokens()
            {
                FreeToken(ref m_coreToken);
                FreeToken(ref m_exclusiveToken);
            }

            /// <summary>
            /// Disposes the token and clears the reference; a null token is skipped, so freeing
            /// twice does nothing.
            /// </summary>
            private void FreeToken(ref ILicenseToken token)
            {
                if (null != token)
                    token.Dispose();
                token = null;
            }

            /// <summary>
            /// Releases any previous exclusive token first, then requests one for the project's
            /// module unless that module is the core one, in which case none is held. Returns the
            /// resulting status.
            /// </summary>
            public ILicenseStatus RequestExclusiveLicense(ProjectTypes projectType)
            {
                FreeToken(ref m_exclusiveToken);
                LicenseModuleType moduleType = GetModuleTypeForProject(projectType);
                if (LicenseModuleType.FogCore != moduleType)
                {
                    m_exclusiveToken = m_licenseChecker.RequestDisposableLicense(moduleType);
                }
                return GetLicenseStatus(projectType);
            }

            #endregion

            #region Querying

            /// <summary>
            /// Combines the demo and licensed checks: licensed and demo gives Demo, licensed and
            /// not demo gives Full, and anything unlicensed gives None. The description comes from
            /// the exclusive token whenever one is held, even if that token covers a different
            /// module.
            /// </summary>
            public ILicenseStatus GetLicenseStatus(ProjectTypes projectType)
            {
                LicenseModuleType module = GetModuleTypeForProject(projectType);
                LicenseStatus status = new LicenseStatus() { Module = module };
                bool isDemo = IsDemoLicense(projectType);
                bool isLicensed = IsProjectTypeLicensed(projectType);
                if (isDemo && isLicensed)
                {
                    status.LicenseType = FogLicenseType.Demo;
                }
                else if (!isDemo && isLicensed)
                {
                    status.LicenseType = FogLicenseType.Full;
                }
                else
                {
                    status.LicenseType = FogLicenseType.None;
                }
                if (null != m_exclusiveToken)
                {
                    status.LicenseDescription = m_exclusiveToken.LicenseDescription;
                }
                return status;
            }

            /// <summary>
            /// Project types that map to the core module use the core token. Other types count as
            /// licensed only when the held exclusive token is for that same module and is allowed;
            /// for example, a project mapped to module A while the exclusive token covers module B
            /// returns false.
            /// </summary>
            public bool IsProjectTypeLicensed(ProjectTypes projectType)
            {
                LicenseModuleType module = GetModuleTypeForProject(projectType);
                if (LicenseModuleType.FogCore == module)
                {
                    // Core license is everything we can get
                    return m_coreToken.Allowed;
                }

                // Core license is not sufficient - we have to have exclusive license for that
                if (null == m_exclusiveToken || m_exclusiveToken.LicenseType != module)
                {
                    // no exclusive license found
                    return false;
                }

                return m_exclusiveToken.Allowed;
            }

            #endregion

            #region License Activation, Information retrieval

            /// <summary>
            /// Shows dialog allowing license activation on current machine
            /// </summary>
            public void ShowLicenseDialog()
            {
                // Wrapped so the user is told when the dialog changed the license state of the
                // open project.
                ExecuteLicenseChangingAction(DoShowLicenseDialog);
            }

            private void DoShowLicenseDialog()
            {
                m_licenseChecker.ShowLicenseFileActivationDialog(CommonUtils.GetWin32ApplicationWnd(m_extension.m_application.hWnd));
                RefreshTokens();
            }

            /// <summary>
            /// Shows dialog containing description of all the license found
            /// </summary>
            public void ShowLicenseInfoDialog()
            {
                ExecuteLicenseChangingAction(DoShowLicenseInfoDialog);
            }

            private void DoShowLicenseInfoDialog()
            {
                m_licenseChecker.ShowLicenseViewer(CommonUtils.GetWin32ApplicationWnd(m_extension.m_application.hWnd));
                RefreshTokens();
            }

            /// <summary>
            /// Records the license status for the current project's type (Any when there is no
            /// repository or project), runs the dialog action, and reads the status again. With an
            /// open project, a change in type or description shows a message: for Demo, the
            /// project's demo message plus any description; for None, only a non-empty description;
            /// a change to Full shows nothing.
            /// </summary>
            private void ExecuteLicenseChangingAction(Action action)
            {
                ProjectTypes projectType = ProjectTypes.Any;
                ICalveNia project = null;
                if (null != ((IFogExtension)m_extension).ProjectRepository)
                {
                    project = ((IFogExtension)m_extension).ProjectRepository.CurrentProject;
                    projectType = (null != project) ? project.ProjectType : ProjectTypes.Any;
                }

                ILicenseStatus oldStatus = GetLicenseStatus(projectType);
                action();
                ILicenseStatus newStatus = GetLicenseStatus(projectType);

                // inform user of news
                if (null == project) return;
                if(newStatus.LicenseType != oldStatus.LicenseType ||
                    newStatus.LicenseDescription != oldStatus.LicenseDescription)
                {
                    if (newStatus.LicenseType == FogLicenseType.Demo)
                    {
                        if (string.IsNullOrEmpty(newStatus.LicenseDescription))
                        {
                            CommonUtils.ShowInfoMessage(project.OwnerHWnd, project.DemoLicenseMessage);
                        } else
                        {
                            CommonUtils.ShowInfoMessage(project.OwnerHWnd, project.DemoLicenseMessage + Environment.NewLine + Environment.NewLine + newStatus.LicenseDescription);
                        }
                    }
                    else if (newStatus.LicenseType == FogLicenseType.None)
                    {
                        if (!string.IsNullOrEmpty(newStatus.LicenseDescription))
                        {
                            CommonUtils.ShowInfoMessage(project.OwnerHWnd, newStatus.LicenseDescription);
                        }
                    }
                }
            }

            public string LicenseVersion
            {
                get
                {
                    return m_licenseChecker.GetLicenseVersion();
                }
            }

            private void RefreshTokens()
            {
                // Remembers which module the exclusive token covered, with core standing for none,
                // so the same token can be requested again after the reload.
                LicenseModuleType exclusiveMode = (null != m_exclusiveToken) ? m_exclusiveToken.LicenseType : LicenseModuleType.FogCore;
                FreeTokens();
                m_licenseChecker.UpdateLicenseFile(LANGUAGE);
                InitializeTokens(exclusiveMode);
                // Only the core token decides whether the extension is switched on here; the
                // exclusive token does not.
                ActivateExtensionIfLicensed();
            }

            /// <summary>
            /// Activate extension if it was not, on the assumption that it is licensed.
            /// </summary>
            private void ActivateExtensionIfLicensed()
            {
                // Enable Extension if licensed and if it was not.
                if (m_coreToken.Allowed && m_extension.State != esriExtensionState.esriESEnabled)
                {
                    // Goes through the State setter, which checks the license again and runs the
                    // UI initializer.
                    m_extension.State = esriExtensionState.esriESEnabled;
                }
            }

            #endregion

            /// <summary>
            /// Same module routing as IsProjectTypeLicensed. A missing exclusive token, or one for
            /// another module, gives false rather than demo.
            /// </summary>
            public bool IsDemoLicense(ProjectTypes projectType)
            {
                LicenseModuleType module = GetModuleTypeForProject(projectType);
                if (LicenseModuleType.FogCore == module)
                {
                    // Core license is everything we can get
                    return m_coreToken.IsDemoMode;
                }

                // Core license is not sufficient - we have to have exclusive license for that
                if (null == m_exclusiveToken || m_exclusiveToken.LicenseType != module)
                {
                    // no exclusive license found
                    return false;
                }

                return m_exclusiveToken.IsDemoMode;
                
            }

            private LicenseModuleType GetModuleTypeForProject(ProjectTypes projectType)
            {
                return m_extension.m_configurationManager.GetModuleTypeForProject(projectType);
            }

            /// <summary>
            /// Frees both tokens before ending the checker's sessions; Shutdown calls this before
            /// installing the reject proxy.
            /// </summary>
            public void Dispose()
            {
                FreeTokens();
                if (null != m_licenseChecker)
                    m_licenseChecker.TerminateAllLicenseSession();
            }
        }

        /// <summary>
        /// Used before Startup and after Shutdown. Nothing is licensed, every status is None for
        /// the core module with an empty description, both dialogs do nothing, and every project
        /// type reports demo.
        /// </summary>
        private class LicenseRejectProxy : AnyLicenseProxy, ILicenseProxy 
        {
            public bool IsProjectTypeLicensed(ProjectTypes projectType)
            {
                return false;
            }

            public ILicenseStatus RequestExclusiveLicense(ProjectTypes projectType)
            {
                return GetLicenseStatus(projectType);
            }

            public ILicenseStatus GetLicenseStatus(ProjectTypes projectType)
            {
                return new LicenseStatus()
                {
                    Module = LicenseModuleType.FogCore,
                    LicenseType = FogLicenseType.None,
                    LicenseDescription = string.Empty
                };
            }

            public void ShowLicenseDialog()
            {
            }

            public void ShowLicenseInfoDialog()
            {
            }

            public bool IsDemoLicense(ProjectTypes projectType)
            {
                return true;
            }

            public string LicenseVersion
            {
                get { return string.Empty; }
            }
        }

        #endregion ExtendedLicenseSupport

        #region Register/Unregister functions
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [ComVisible(false)]
        [ComRegisterFunction]
        public static void RegisterFunction(Type t)
        {
            // Builds the class's registry key from its GUID, where the doubled braces give literal
            // braces around it, and registers the class in the ArcMap and ArcCatalog extension
            // categories.
            string keyString = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", t.GUID);
            MxExtension.Register(keyString);
            GxExtensions.Register(keyString);
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [ComUnregisterFunction]
        [ComVisible(false)]
        public static void UnregisterFunction(Type t)
        {
            // Builds the same key as RegisterFunction, so registration and unregistration target
            // the same entry.
            string keyString = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", t.GUID);
            MxExtension.Unregister(keyString);
            GxExtensions.Unregister(keyString);
        }
        #endregion

        #region IPersistVariant Members

        /// <summary>
        /// Loading/recieving state from the document stream
        /// </summary>
        /// <param name="stream">stream to read state from</param>
        public void Load(IVariantStream stream)
        {
            // Reads nothing from the document stream; it only releases the COM stream and traces
            // any failure.
            try
            {
                CommonUtils.ReleaseComObject(stream);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Saving state into the document stream
        /// </summary>
        /// <param name="stream">stream to encode own state into</param>
        public void Save(IVariantStream stream)
        {
            // Writes nothing to the stream. It releases the stream and then, when events are
            // wired, raises the save-document notification through the event holder.
            try
            {
                CommonUtils.ReleaseComObject(stream);

                if (null != m_extensionEvents)
                {
                    m_extensionEvents.InvokeOnSaveDocument();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }


        public UID ID
        {
            get
            {
                UID uid = new UIDClass();
                // Uses the runtime type, so each concrete subclass reports its own GUID in braced
                // form.
                uid.Value = GetType().GUID.ToString("B");
                return uid;
            }
        }
#endregion

    }
}
