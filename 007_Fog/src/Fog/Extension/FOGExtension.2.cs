/*
 * Hosts the product inside the ArcGIS desktop application as a COM extension that the host loads,
 * starts, switches on and off, and shuts down. Startup builds the services in dependency order:
 * configuration, then XML, buttons, project repository, settings, visualizer with document events,
 * license proxy, help and profiles. Those services then reach the rest of the product through the
 * IFogExtension members. Document events and State changes consult the License proxy, and an
 * unlicensed answer drops the extension to unavailable. The nested proxy classes keep license
 * tokens and report status, and only proxies nested here can be installed as License.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Xml.Serialization;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Common.ArcGisSystem.Events;
using FOG.Common.Controls;
using FOG.Common.PluggableToolbar.SynchronizeHelper;
using FOG.Extension.Base;
using FOG.Extension.Helpers;
using FOG.Extension.Properties;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.License;
using FOG.License.Checkers;
using FOG.Project;
using FOG.Project.ApplicationManagement;
using FOG.Project.ProjectCore;
using FOG.Project.ProjectCore.Events;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using FOGMainExtensionLib;

namespace FOG.Extension
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("DC1CA568-2759-4c1e-93A4-36328C60F616")]
  [ProgId("FOG.Extension")]
  [ComVisible(true)]
  public sealed class FOGExtension : IExtension, IExtensionConfig, IPersistVariant, IFogExtension
  {
    /// <summary>
    /// All service fields below are filled by Startup and cleared by Shutdown, so they are null
    /// before startup and after shutdown.
    /// </summary>
    private IFogButtonManager m_buttonManager;
    private ICalveNiaRepository m_projectRepository;
    private IFogConfigurationManager m_configurationManager;
    private IApplication m_application;
    /// <summary>
    /// True only while the host has the extension enabled with a valid license, and temporarily
    /// during Startup. It gates ProfileManager, Options and toolbar updates.
    /// </summary>
    private bool m_enabled;
    private bool m_initialized;
    /// <summary>
    /// The last state requested through the State setter, possibly downgraded to unavailable. The
    /// getter reports it only once initialization has finished.
    /// </summary>
    private esriExtensionState m_extState = esriExtensionState.esriESDisabled;
    private IFogVisualizer m_visualizer;
    private IFogSettingsManager m_defaultSettingsManager;
    private IFogProfileManager m_profileManager;
    private FogExtensionEvents m_extensionEvents;
    private ILicenseProxy m_license;

    /// <summary>
    /// Installs the reject proxy first so the License getter returns a valid proxy before Startup
    /// runs. A failure while creating the application object is only traced and leaves
    /// FogApplication null, which Startup later turns into a warning.
    /// </summary>
    public FOGExtension()
    {
      try
      {
        //set the default license checker
        License = new LicenseRejectProxy();

        FogApplicationFactory fogApplicationFactory = new FogApplicationFactory();
        FogApplication = fogApplicationFactory.CreateApplication(this);
        FOGLogger.Log("Extension object is created", ActiveLoggerFlags.Extension);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }
    }

    # region IExtension Members

    public string Name
    {
      get { return "FOG Extension";}
    }

    /// <summary>
    /// Saves m_enabled and sets it to true so that members gated on it work while the services are
    /// built. The finally block restores the saved value, so startup by itself never leaves the
    /// extension enabled. Each failing step is rethrown with a localized message and shown as a
    /// warning, and m_initialized is set only once every step has succeeded.
    /// </summary>
    public void Startup(ref object initializationData)
    {
      bool enabled = m_enabled;
      m_enabled = true;

      try
      {
        // Sets the culture before anything else so that resources loaded during startup are
        // localized.
        Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();

        FOGLogger.Log("Extension has been initialized", ActiveLoggerFlags.Extension);

        m_application = (IApplication)initializationData;
        // Registers the legacy event and project-update factories before the repository or project
        // code is created.
        InitializeLegacyDataSupport();

        //get the editor
        try
        {
          // The editor extension is optional: if it is not found or the cast fails, Editor stays
          // null and startup continues.
          ESRI.ArcGIS.Editor.IEditor editor = (ESRI.ArcGIS.Editor.IEditor)m_application.FindExtensionByName("ESRI Object Editor");

          Editor = new CalveNiaEditingContext(editor, this);
        }
        catch (Exception ex)
        {
          Editor = null;
        }
        FOGLogger.Log("Extension got the application and editor", ActiveLoggerFlags.Extension);

        try
        {
          m_configurationManager = new FogConfigurationManager(this);
        }
        catch (Exception ex)
        {
          throw new Exception(ApplicationDescription.ApplicationName + " " + Common.Properties.Resources.ERROR_CANT_INITIALIZE_CONFIG, ex);
        }

        FOGLogger.Log("Extension configuration is in order", ActiveLoggerFlags.Extension);

        //load xmls
        try
        {
          // Loading the XML needs the configuration manager above. The button manager and
          // repository that follow are both built from it, so this order must be kept.
          m_configurationManager.LoadXmlConfiguration();
        }
        catch (Exception ex)
        {
          throw new Exception(ApplicationDescription.ApplicationName + " " + Common.Properties.Resources.ERROR_CANT_READ_CONFIG_XML, ex);
        }

        FOGLogger.Log("Extension XMLs are loaded", ActiveLoggerFlags.Extension);

        //initialize the button manager
        try
        {
          m_buttonManager = new FogButtonManager(m_configurationManager);
        }
        catch (Exception ex)
        {
          throw new Exception(ApplicationDescription.ApplicationName + " " + Common.Properties.Resources.ERROR_CANT_READ_CONFIG_XML, ex);
        }

        FOGLogger.Log("Extension button manager is up", ActiveLoggerFlags.Extension);

        //initialize project repository
        try
        {
          m_projectRepository = new CalveNiaRepository(m_configurationManager);
          // Subscribed only after the button and configuration managers exist, because the culture
          // update run by this handler uses both of them.
          m_projectRepository.OnCurrentProjectChanged += OnCurrentProjectChanged;
        }
        catch (Exception ex)
        {
          throw new Exception(ApplicationDescription.ApplicationName + " " + Common.Properties.Resources.ERROR_CANT_READ_CONFIG_XML, ex);
        }

        FOGLogger.Log("Project Repository created", ActiveLoggerFlags.Extension);

        //default environment settings
        try
        {
          // A failure here is swallowed, so the default settings manager may be null. Options then
          // returns null when no project is open.
          m_defaultSettingsManager = new Project.Settings.Manager.FogSettingManager(this);
        }
        catch (Exception ex)
        {
        }

        FOGLogger.Log("Setting manager is in order", ActiveLoggerFlags.Extension);

        //initialize the visualizer
        if (m_application != null)
        {
          // The visualizer and document events need the host window, so they are skipped when no
          // application was passed in.
          m_visualizer = new FOGSimpleVisualizer(m_application.hWnd);
          FOGLogger.Log("Visualizer is in order", ActiveLoggerFlags.Extension);

          WireUpExtensionEvents();
        }

        try
        {
          // Replaces the reject proxy with a real one. This needs m_configurationManager, which is
          // why it comes after the configuration steps.
          License = new LicenseProxy(this);
        }
        catch (Exception ex)
        {
          throw new Exception(Common.Properties.Resources.LICENSE_INITIALIZATION_EXCEPTION, ex);
        }

        //check for updates
        FogApplication.CheckForApplicationUpdates();

        //create help factory
        HelpFactory = DefaultHelpFactory.Instantiate(m_projectRepository, m_configurationManager);

        // Initialize FOG profiles manager
        m_profileManager = new ProfileManager();
        m_profileManager.Initialize(this);

        //document events
        FOGLogger.Log("Document events are initialized", ActiveLoggerFlags.Extension);

        // Checked last: a missing application object raises a validation exception, whose message
        // is shown as a plain warning rather than a full stack trace.
        if (FogApplication == null)
        {
          throw new FogValidationException(Common.Properties.Resources.CAN_T_FIND_APPLICATION_DEFINITION);
        }

        //all is ready
        m_initialized = true;
      }
      catch (FogValidationException ex)
      {
        if (m_application != null)
          CommonUtils.ShowWarningMessage(new ApplicationContext(m_application).ApplicationWnd, ex.Message);
        else
          CommonUtils.ShowWarningMessage(null, ex.Message);
      }
      catch (Exception ex)
      {
        // Any other failure shows the full exception text and marks the extension as not
        // initialized, so State keeps reporting disabled.
        if (m_application != null)
          CommonUtils.ShowWarningMessage(new ApplicationContext(m_application).ApplicationWnd, ex.ToString());
        else
          CommonUtils.ShowWarningMessage(null, ex.ToString());
        m_initialized = false;
      }
      finally
      {
        m_enabled = enabled;
      }
    }

    /// <summary>
    /// Installs process-wide default factories for context events and legacy project updates, each
    /// bound to the host application.
    /// </summary>
    private void InitializeLegacyDataSupport()
    {
      FogContextEventFactoryProvider.Default.InitializeEmitterFactory(new FogLegacyContextEventFactory(m_application));
      FogLegacyProjectUpdateFactoryProvider.Default.InitializeUpdaterFactory(new FogLegacyProjectUpdateFactory(m_application));
    }

    /// <summary>
    /// Each release step runs in its own try block, so a failure in one step is traced and the
    /// remaining steps still run. The fields are cleared at the end.
    /// </summary>
    public void Shutdown()
    {
      FOGLogger.Log("Extension has been shut down", ActiveLoggerFlags.Extension);

      try
      {
        if (License != null && License is IDisposable)
          ((IDisposable)License).Dispose();
        // Putting back the reject proxy keeps the License getter from throwing and makes every
        // later license query report unlicensed.
        License = new LicenseRejectProxy();
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }

      try
      {
        if (Editor != null)
        {
          ((IDisposable)Editor).Dispose();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }

      try
      {
        UnwireExtensionEvents();
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }
      
      m_buttonManager = null;
      m_configurationManager = null;
      m_defaultSettingsManager = null;
      m_profileManager = null;
      m_projectRepository = null;
      m_visualizer = null;
    }

    private void OnCurrentProjectChanged()
    {
      UpdateApplicationUiCulture(m_projectRepository.CurrentProject);
    }

    /// <summary>
    /// Compares the UI culture before and after applying the project's settings and returns early
    /// if nothing changed. For example, a project with the same culture as the current one causes
    /// no command refresh at all.
    /// </summary>
    public void UpdateApplicationUiCulture(ICalveNia project)
    {
      var oldCulture = FogCultureProvider.GetUiCulture();

      FogCultureProvider.UpdateUiCulture(project);

      var newCulture = FogCultureProvider.GetUiCulture();
      if (oldCulture.Equals(newCulture))
        return;

      // Both resource classes get the new culture so that later string lookups in either assembly
      // return the new language.
      Common.Properties.Resources.Culture = FogCultureProvider.GetUiCulture();
      Properties.Resources.Culture = FogCultureProvider.GetUiCulture();

      // Refreshes the captions of the commands with these identifiers on the host command bars,
      // then refreshes one more command on its own.
      FogCultureProvider.UpdateCommandsOnCommandBars(ApplicationContext.Current,
                                                     new[]
                                                     {
                                                       "e675815b-6cdb-4d99-8fd5-e57aca7426cb",
                                                       "0aba3f10-21bb-4bba-b5c1-b08601768125",
                                                       "EF8BA41D-CBC4-4b3e-835D-8E68B9BE99EC",
                                                       "33339D34-90B2-405e-8B57-D01D995E2640",
                                                       "0FF391C6-A1E0-4bb2-B428-14D26EB10D68",
                                                       "6693D4F3-6260-4695-886C-9A95ACE5B62D",
                                                       "D8305834-8752-4934-B0EE-DB8D6102F28D",
                                                       "62F48D0F-09A2-4530-8FCA-1D1F84B287CB",
                                                       "AF5ECF3B-B3F3-4f8f-9712-67B952D2CCCC",
                                                       "312CAA8F-91B7-48c5-825C-779172A48BFC",
                                                       "8184DDBF-D0F2-4d50-B20F-FB954906E7CF",
                                                       "E4B82ACE-8A26-48fc-BF92-3997097645BF",
                                                       "59DE6299-8CAB-4315-9065-AB5016B67866",
                                                       "CF20BA42-C53D-47fb-8DD9-EB38294662C7",
                                                       "981EB2C7-2C2F-4309-936C-653FB227FB0A",
                                                       "4CC73037-1CC3-41cd-8B0E-9912BDEBB64A",
                                                       "3F828A1B-DA20-4998-B70B-078E86E517E1",
                                                       "6445FA2A-2F1A-4628-A218-667590A0F824",
                                                       "95103F7B-C528-4c8c-8402-2781581C1FAB"
                                                     });

      FogCultureProvider.UpdateCommmand(ApplicationContext.Current, "D978C348-DECB-4458-B88E-5720E31A215A");

      // Button captions and the XML configuration are refreshed last, after the resource cultures
      // above have been switched.
      m_buttonManager.UpdateCommandCulture();
      m_configurationManager.UpdateXmlConfiguration();
    }

    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
      return null;
    }

    /// <summary>
    /// Handlers are attached to the external document events. UnwireExtensionEvents detaches the
    /// same three handlers, so the two lists must stay in step.
    /// </summary>
    private void WireUpExtensionEvents()
    {
      m_extensionEvents = new FogExtensionEvents(this);
      m_extensionEvents.Initialize();

      var documentEvents = m_extensionEvents.ExternalDocumentEvents;
      documentEvents.NewDocument += OnNewDocument;
      documentEvents.OpenDocument += OnOpenDocument;
      documentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
    }

    /// <summary>
    /// Safe to call when wiring never happened, for example when Startup ran without an
    /// application.
    /// </summary>
    private void UnwireExtensionEvents()
    {
      if (m_extensionEvents == null)
        return;

      var documentEvents = m_extensionEvents.ExternalDocumentEvents;
      if (documentEvents != null)
      {
        documentEvents.NewDocument -= OnNewDocument;
        documentEvents.OpenDocument -= OnOpenDocument;
        documentEvents.BeforeCloseDocument -= OnBeforeCloseDocument;
      }

      m_extensionEvents.Dispose();
      m_extensionEvents = null;
    }

    /// <summary>
    /// Checks the license with ProjectTypes.Invalid before doing any work, and a throwing check
    /// counts as unlicensed. Unlicensed sets State to unavailable, which disables the extension if
    /// it is initialized. The cast relies on Startup having created a CalveNiaRepository.
    /// </summary>
    private void OnNewDocument()
    {
      bool licensed = false;
      try
      {
        licensed = License.IsProjectTypeLicensed(ProjectTypes.Invalid);
      }
      catch (Exception ex)
      {}
      if (!licensed)
      {
        State = esriExtensionState.esriESUnavailable;
        return;
      }

      ((CalveNiaRepository) m_projectRepository).OnNewDocument();
      UpdateExistingToolbars();
    }

    /// <summary>
    /// Same license gate as OnNewDocument, then forwards the open to the repository and restores
    /// the toolbar items.
    /// </summary>
    private void OnOpenDocument()
    {
      bool licensed = false;
      try
      {
        licensed = License.IsProjectTypeLicensed(ProjectTypes.Invalid);
      }
      catch (Exception ex)
      {}
      if (!licensed)
      {
        State = esriExtensionState.esriESUnavailable;
        return;
      }

      ((CalveNiaRepository) m_projectRepository).OnOpenDocument();
      UpdateExistingToolbars();
    }

    /// <summary>
    /// Adds the product's items to the host toolbars only when they are missing, so repeated
    /// document events never create duplicates. It does nothing while the extension is disabled.
    /// </summary>
    private void UpdateExistingToolbars()
    {
      if (!m_enabled)
        return;
      
      var browseToolbar = ApplicationContext.Current.GetCommandItem("esriArcMapUI.BrowseToolBar") as ICommandBar;
      if (browseToolbar != null)
      {
        var zoomToFullExtentUid = new UIDClass {Value = "FOG.Extension.ZoomFullExtent"};
        var zoomToFullExtent = browseToolbar.Find(zoomToFullExtentUid);
        if (zoomToFullExtent == null)
          browseToolbar.Add(zoomToFullExtentUid);
      }

      var menuBar = ApplicationContext.Current.GetCommandItem("esriArcMapUI.MxMenuBar") as ICommandBar;
      if (menuBar != null)
      {
        var helpMenuUid = new UIDClass { Value = "esriArcMapUI.MxHelpMenu" };
        // The second argument makes Find search nested menus as well, so the help menu is found
        // inside the main menu bar.
        var helpMenu = menuBar.Find(helpMenuUid, true) as ICommandBar;
        
        if (helpMenu != null)
        {
          var aboutFogUid = new UIDClass { Value = "FOG.Extension.Base.AboutCommand" };
          var aboutCommandItem = helpMenu.Find(aboutFogUid);
          
          if (aboutCommandItem == null)
            helpMenu.Add(aboutFogUid);

          var helpFogUid = new UIDClass { Value = "FOG.Extension.Base.HelpCommand" };
          var helpCommandItem = helpMenu.Find(helpFogUid);

          if (helpCommandItem == null)
          {
            // The help command is inserted at index 0, at the top of the help menu, while the
            // about command is appended at the end.
            object index = 0;
            helpMenu.Add(helpFogUid, ref index);
          }
        }
      }
    }

    /// <summary>
    /// Returns the repository's answer, so the repository decides whether closing the document may
    /// go ahead.
    /// </summary>
    private bool OnBeforeCloseDocument()
    {
      return ((CalveNiaRepository) m_projectRepository).OnBeforeCloseDocument();
    }

    public string Description
    {
      get { return ApplicationDescription.ApplicationDescription; }
    }

    public string ProductName
    {
      get { return ApplicationDescription.ProductName; }
    }

    /// <summary>
    /// Ignored by XML serialization, because reading this property logs and writing it changes
    /// licensing and UI state.
    /// </summary>
    [XmlIgnore]
    public esriExtensionState State
    {
      get
      {
        FOGLogger.Log("Extension state has been set", ActiveLoggerFlags.Extension);
        // Reports disabled until Startup has finished successfully, whatever state was last
        // requested.
        return !m_initialized ? esriExtensionState.esriESDisabled : m_extState;
      }
      set
      {
        // A request for unavailable skips the license check, so licensed stays false and the
        // stored state becomes unavailable. Any other request is honoured only when licensed. For
        // example, enabled while unlicensed is stored as unavailable. Every exception in the
        // setter is swallowed.
        FOGLogger.Log("Extension state has been requested", ActiveLoggerFlags.Extension);

        try
        {
          bool licensed = false;
          if (value != esriExtensionState.esriESUnavailable)
          {
            try
            {
              licensed = License.IsProjectTypeLicensed(ProjectTypes.Invalid);
            }
            catch (Exception ex)
            {}
          }
          m_extState = licensed ? value : esriExtensionState.esriESUnavailable;

          // After initialization, only an enabled request with a valid license sets m_enabled. Any
          // other request disables the extension: it clears the current tool, logs off the
          // configuration, syncs the button states and hides the longitudinal section editor
          // window of the current project.
          if (m_initialized)
          {
            if (value == esriExtensionState.esriESEnabled &&
                licensed != false)
              m_enabled = true;
            else
            {
              m_enabled = false;
              m_application.CurrentTool = null;
              m_configurationManager.Logoff();

              if (m_buttonManager != null)
              {
                m_buttonManager.SynchronizeButtonsEnableState();
              }

              if (m_projectRepository != null &&
                  m_projectRepository.CurrentProject != null)
              {
                m_projectRepository.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.Show(false);
              }
            }
          }
          FOGLogger.Log("Extension state has been returned", ActiveLoggerFlags.Extension);
        }
        catch (Exception ex)
        {}
      }
    }

    /// <summary>
    /// Exposes the same flag that gates ProfileManager, Options and the toolbar updates.
    /// </summary>
    bool IFogExtension.Enabled
    {
      get { return m_enabled; }
    }

    /// <summary>
    /// The value assigned must one of the FogExtension classes derived from AnyLicenseProxy
    /// </summary>
    public ILicenseProxy License
    {
      // Throws SecurityException unless the stored proxy derives from AnyLicenseProxy. That base
      // class is private to this class, so only the nested proxies below pass the check, and a
      // null stored value also throws.
      get
      {
        // the guard is added here to stop anyone trying to create and inject an alternate FOGExtension
        if (!(m_license is AnyLicenseProxy))
          throw new SecurityException("Current license checker is a forgery attempt");

        return m_license;
      }
      private set {
        // Accepts null or one of the nested proxies; any other implementation is rejected with
        // ArgumentOutOfRangeException.
        if (value != null && !(value is AnyLicenseProxy))
          throw new ArgumentOutOfRangeException("License can't be a custom implementation - one predefined ones can be used");

        m_license = value;
      }
    }

    #endregion

    #region Implementation of IFogExtension

    IApplication IFogExtension.Application
    {
      get { return m_application; }
    }


    /// <summary>
    /// Valid only after WireUpExtensionEvents has run, because m_extensionEvents is created there.
    /// </summary>
    public IFogDocumentEvents DocumentEvents
    {
      get { return m_extensionEvents.ExternalDocumentEvents; }
    }

    public IFogActiveViewEvents ActiveViewEvents
    {
      get { return m_extensionEvents.ActiveViewEvents; }
    }

    public ICalveNiaEditingContext Editor { get; private set; }

    IFogButtonManager IFogExtension.ButtonManager
    {
      get { return m_buttonManager; }
    }

    IFogConfigurationManager IFogExtension.ConfigurationManager
    {
      get { return m_configurationManager; }
    }

    /// <summary>
    /// Returns null while the extension is disabled, so callers must check for null.
    /// </summary>
    public IFogProfileManager ProfileManager
    {
      get { return m_enabled ? m_profileManager : null;}
    }

    ICalveNiaRepository IFogExtension.ProjectRepository
    {
      get { return m_projectRepository; }
    }

    public IFogVisualizer Visualizer
    {
      get { return m_visualizer; }
    }

    /// <summary>
    /// While enabled, returns the current project's settings, or the default settings manager when
    /// no project is open. While disabled, returns null.
    /// </summary>
    IFogSettingsManager IFogExtension.Options
    {
      get
      {
        return m_enabled ? (m_projectRepository.CurrentProject != null
                              ? m_projectRepository.CurrentProject.SettingsManager
                              : m_defaultSettingsManager)
                         : null;
      }
    }

    public IHelpFactory HelpFactory { get; private set; }

    public void ShowAbout()
    {
      FogApplication.ShowAbout(this);
    }

    /// <summary>
    /// Read from FogApplication, so it fails if the application object could not be created in the
    /// constructor.
    /// </summary>
    public IFogApplicationDescription ApplicationDescription
    {
      get { return FogApplication.Description; }
    }

    public IFogApplication FogApplication { get; private set; }

    #endregion

    /// <summary>
    /// Creates and starts a new main extension object with the given application on every call, and
    /// returns null when there is no application. The license proxy reads IsEnabled on the result
    /// each time it answers a license query.
    /// </summary>
    private static IFOGMainExtension GetFogMainExtension(IApplication application)
    {
      if (application != null)
      {
        IFOGMainExtension ext = new MainExtensionClass();
        object o = application;
        ((IExtension)ext).Startup(ref o);
        return ext;
      }
      return null;
    }

    #region COM Registration Function(s)

    /// <summary>
    /// Required method for ArcGIS Component Category registration
    /// </summary>
    [ComRegisterFunction, ComVisible(false)]
    public static void RegisterFunction(Type t)
    {
      // The doubled braces in the format string produce literal braces around the class GUID,
      // giving a key of the form HKEY_CLASSES_ROOT\CLSID\{guid}. The extension is registered in
      // both the ArcMap and ArcCatalog extension categories.
      var key = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", t.GUID);
      MxExtension.Register(key);
      GxExtensions.Register(key);
    }

    /// <summary>
    /// Required method for ArcGIS Component Category unregistration
    /// </summary>
    [ComUnregisterFunction, ComVisible(false)]
    public static void UnregisterFunction(Type t)
    {
      // Builds the same key as RegisterFunction and removes both category registrations.
      var key = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", t.GUID);
      MxExtension.Unregister(key);
      GxExtensions.Unregister(key);
    }

    #endregion

    #region IPersistVariant Members

    /// <summary>
    /// Reads nothing from the stream and only releases the COM reference to it.
    /// </summary>
    public void Load(IVariantStream stream)
    {
      try
      {
        CommonUtils.ReleaseComObject(stream);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }
    }

    /// <summary>
    /// Writes nothing to the stream. After releasing it, the method raises the save-document event
    /// so that listeners can save their own data.
    /// </summary>
    public void Save(IVariantStream stream)
    {
      try
      {
        CommonUtils.ReleaseComObject(stream);

        if (m_extensionEvents != null)
        {
          m_extensionEvents.InvokeOnSaveDocument();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
      }
    }

    public UID ID
    {
      get
      {
        // The "B" format gives the class GUID in braces, matching the GUID attribute on this
        // class.
        var id = new UIDClass();
        id.Value = GetType().GUID.ToString("B");
        return id;
      }
    }
    #endregion

    #region Helper class for the license status reporting

    /// <summary>
    /// A plain holder for the values that the proxies report about a license.
    /// </summary>
    private class LicenseStatus : ILicenseStatus
    {
      public LicenseModuleType Module { get; set; }
      public FogLicenseType LicenseType { get; set; }
      public string LicenseDescription { get; set; }
    }

    #endregion

    #region License handling

    /// <summary>
    /// This must stay here to ensure isolation for license checking (of legacy and proper license checkers)
    /// </summary>
    private abstract class AnyLicenseProxy
    {
      /// <summary>
      /// The protected constructor on a private nested class means only types nested in
      /// FOGExtension can derive from it, and the License setter relies on this.
      /// </summary>
      protected AnyLicenseProxy() {}
    }

    /// <summary>
    /// Holds a core token for the modular license and, optionally, an exclusive token for a
    /// project-specific module. Queries are answered from these tokens unless the main extension
    /// reports that it is enabled.
    /// </summary>
    private class LicenseProxy: AnyLicenseProxy, ILicenseProxy, IDisposable
    {
      private const LicenseLanguage LANGUAGE = LicenseLanguage.Polish;

      private readonly FOGExtension           m_extension;
      private readonly IManagingLicenseChecker m_licenseChecker;

      private ILicenseToken m_coreToken;
      private ILicenseToken m_exclusiveToken;

      /// <summary>
      /// Reads the configuration manager from the extension, so it must be created after that
      /// manager exists. At start it requests only the core token, because Modular is passed as the
      /// exclusive type.
      /// </summary>
      public LicenseProxy(FOGExtension extension)
      {
        m_extension = extension;

        m_licenseChecker = new MainLicenseChecker(extension.m_configurationManager);
        m_licenseChecker.Initialize(LANGUAGE);

        InitializeTokens(LicenseModuleType.Modular);
      }

      /// <summary>
      /// The core token is always requested. The exclusive token is requested only for a
      /// non-modular module and otherwise keeps its current value.
      /// </summary>
      private void InitializeTokens(LicenseModuleType exclusiveModuleType)
      {
        m_coreToken = m_licenseChecker.RequestDisposableLicense(LicenseModuleType.Modular);
        if (exclusiveModuleType != LicenseModuleType.Modular)
        {
          m_exclusiveToken = m_licenseChecker.RequestDisposableLicense(exclusiveModuleType);
        }
      }

      private void FreeTokens()
      {
        FreeToken(ref m_coreToken);
        FreeToken(ref m_exclusiveToken);
      }

      private void FreeToken(ref ILicenseToken token)
      {
        if (token != null)
          token.Dispose();
        token = null;
      }

      #region ILicenseProxy implementation

      /// <summary>
      /// Releases any previous exclusive token before mapping the project type to a module. A
      /// project that maps to Modular leaves the exclusive token null, so its license is judged by
      /// the core token.
      /// </summary>
      public ILicenseStatus RequestExclusiveLicense(ProjectTypes projectType)
      {
        FreeToken(ref m_exclusiveToken);

        var moduleType = GetModuleTypeForProject(projectType);

        if (moduleType != LicenseModuleType.Modular)
        {
          m_exclusiveToken = m_licenseChecker.RequestDisposableLicense(moduleType);
        }

        return GetLicenseStatus(projectType);
      }

      /// <summary>
      /// Combines two checks: licensed and demo gives Demo, licensed and not demo gives Production,
      /// and anything unlicensed gives None. The description comes only from the exclusive token.
      /// </summary>
      public ILicenseStatus GetLicenseStatus(ProjectTypes projectType)
      {
        LicenseModuleType module = GetModuleTypeForProject(projectType);
        LicenseStatus lic = new LicenseStatus() { Module = module };

        bool isDemo = IsDemoLicense(projectType), isLicensed = IsProjectTypeLicensed(projectType);
        if (isDemo && isLicensed)
          lic.LicenseType = FogLicenseType.Demo;
        else if (!isDemo && isLicensed)
          lic.LicenseType = FogLicenseType.Production;
        else
          lic.LicenseType = FogLicenseType.None;

        if (m_exclusiveToken != null)
          lic.LicenseDescription = m_exclusiveToken.LicenseDescription;

        return lic;
      }

      /// <summary>
      /// When the main extension is enabled, every project type counts as licensed. Otherwise a
      /// modular project uses the core token, and any other project needs an exclusive token for
      /// exactly its module. For example, an exclusive token held for another module returns false.
      /// </summary>
      public bool IsProjectTypeLicensed(ProjectTypes projectType)
      {
        if (FOGExtension.GetFogMainExtension(m_extension.m_application).IsEnabled)
          return true;

        LicenseModuleType moduleType = GetModuleTypeForProject(projectType);
        if (moduleType == LicenseModuleType.Modular)
        {
          return m_coreToken.Allowed;
        }
        else
        {
          if ((m_exclusiveToken == null) ||
              (m_exclusiveToken.LicenseType != moduleType))
            return false;

          return m_exclusiveToken.Allowed;
        }
      }

      /// <summary>
      /// Runs the activation dialog through ExecuteLicenseChangingAction, so a change in license
      /// state can be reported to the user.
      /// </summary>
      public void ShowLicenseDialog()
      {
        ExecuteLicenseChangingAction(DoShowLicenseDialog);
      }

      private void DoShowLicenseDialog()
      {
        m_licenseChecker.ShowLicenseFileActivationDialog(CommonUtils.GetWin32ApplicationWnd(m_extension.m_application.hWnd));
        RefreshTokens();
      }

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
      /// Takes the current project type (Invalid when there is no repository or no project),
      /// records the license status, runs the action and records the status again. Messages are
      /// shown only when a project is open and the type or the description changed. Demo shows the
      /// project's demo message plus any description, None shows only a non-empty description, and
      /// Production shows nothing.
      /// </summary>
      private void ExecuteLicenseChangingAction(Action action)
      {
        ProjectTypes type = ProjectTypes.Invalid;
        ICalveNia prj = null;
        IFogExtension extension = m_extension;
        if (extension.ProjectRepository != null)
        {
          prj = extension.ProjectRepository.CurrentProject;
          type = (prj != null) ? prj.ProjectType : ProjectTypes.Invalid;
        }

        ILicenseStatus oldS = GetLicenseStatus(type);

        action();

        ILicenseStatus newS = GetLicenseStatus(type);
        if (prj == null)
          return;

        if (newS.LicenseType != oldS.LicenseType || newS.LicenseDescription != oldS.LicenseDescription)
        {
          if (newS.LicenseType == FogLicenseType.Demo)
          {
            if (string.IsNullOrEmpty(newS.LicenseDescription))
              CommonUtils.ShowInfoMessage(prj.OwnerHWnd, prj.DemoLicenseMessage);
            else
              CommonUtils.ShowInfoMessage(prj.OwnerHWnd, prj.DemoLicenseMessage + Environment.NewLine + Environment.NewLine + newS.LicenseDescription);
          }
          else if (newS.LicenseType == FogLicenseType.None &&
                   !string.IsNullOrEmpty(newS.LicenseDescription))
            CommonUtils.ShowInfoMessage(prj.OwnerHWnd, newS.LicenseDescription);
        }
      }

      public String LicenseVersion
      {
        get
        {
          return m_licenseChecker.GetLicenseVersion();
        }
      }

      /// <summary>
      /// Remembers which exclusive module was held, or Modular when none was, before freeing the
      /// tokens. Re-requesting that same module after the license file update keeps the exclusive
      /// license across dialogs.
      /// </summary>
      private void RefreshTokens()
      {
        LicenseModuleType type = (m_exclusiveToken != null) ? m_exclusiveToken.LicenseType : LicenseModuleType.Modular;
        FreeTokens();
        m_licenseChecker.UpdateLicenseFile(LANGUAGE);
        InitializeTokens(type);
      }

      #endregion

      /// <summary>
      /// Mirrors IsProjectTypeLicensed, but reports false when the main extension is enabled and
      /// otherwise reads the demo flag of the matching token.
      /// </summary>
      public bool IsDemoLicense(ProjectTypes projectType)
      {
        if (FOGExtension.GetFogMainExtension(m_extension.m_application).IsEnabled)
          return false;

        LicenseModuleType moduleType = GetModuleTypeForProject(projectType);
        if (moduleType == LicenseModuleType.Modular)
        {
          return m_coreToken.IsDemoMode;
        }
        else
        {
          if ((m_exclusiveToken == null) ||
              (m_exclusiveToken.LicenseType != moduleType))
            return false;

          return m_exclusiveToken.IsDemoMode;
        }
      }

      /// <summary>
      /// The project-to-module mapping comes from the configuration manager, so every query depends
      /// on it.
      /// </summary>
      private LicenseModuleType GetModuleTypeForProject(ProjectTypes projectType)
      {
        return m_extension.m_configurationManager.GetModuleTypeForProject(projectType);
      }

      /// <summary>
      /// Frees the tokens before ending all license sessions of the checker.
      /// </summary>
      public void Dispose()
      {
        FreeTokens();

        if (m_licenseChecker != null)
          m_licenseChecker.TerminateAllLicenseSession();
      }
    }

    /// <summary>
    /// Used before Startup and after Shutdown. Every query reports unlicensed, IsDemoLicense
    /// reports true, and both dialogs do nothing.
    /// </summary>
    private class LicenseRejectProxy: AnyLicenseProxy, ILicenseProxy
    {
      #region ILicenseProxy implementation

      public bool IsProjectTypeLicensed(ProjectTypes projectType)
      {
        return false;
      }

      public ILicenseStatus RequestExclusiveLicense(ProjectTypes projectType)
      {
        return GetLicenseStatus(projectType);
      }

      /// <summary>
      /// Returns None with an empty description, so ExecuteLicenseChangingAction-style comparisons
      /// see no description to show.
      /// </summary>
      public ILicenseStatus GetLicenseStatus(ProjectTypes projectType)
      {
        return new LicenseStatus() { 
            Module = LicenseModuleType.Modular, 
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

      public String LicenseVersion
      {
        get
        {
          return string.Empty;
        }
      }

      #endregion
    }

    #endregion
  }
}
