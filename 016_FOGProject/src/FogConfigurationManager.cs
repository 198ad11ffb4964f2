using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;

namespace FOG.Project
{
    /// <summary>
    /// Configuration manager managing repository settings: generic settings, project-specific configurations,
    /// user management, well-known directory locations etc. 
    /// </summary>
    public class FogConfigurationManager : IFogConfigurationManager, IFogPluginFactoriesProvider, ICalveNiaUpdaterFactory
    {
        #region private fields

        private readonly List<IFOGBaseProjectConfiguration> m_calveNiaConfigList = new List<IFOGBaseProjectConfiguration>();
        private DirectoryInfo m_userSettingsDir;
        private SortedDictionary<string, IFogUser> m_users;

        // Core helper holding frequently used application-specific constants 
        private FogRepositoryDescription m_repositoryDescription;

        private IFogUser m_currentUser;

        #endregion private fields

        #region constructors and Initialization

        /// <summary>
        /// Construct a new instance of the ConfigurationManager.  This default constructor
        /// is responsible for loading the FOG's configuration informations from the
        /// well-known default site and the well-known project-specific settings.
        /// </summary>
        /// <param name="fogExtension">Handle to the IFogExtension which shares its FOG's
        /// repository descriptions with this configuration manager.</param>
        public FogConfigurationManager(IFogExtension fogExtension)
        {
            try
            {
                // Both constructors run the same order: essential variables first, because the
                // factory collections and the repository description are created there and every
                // later step reads them.
                InitializeEssentialVariables(fogExtension);

                ProjectFactories.CollectAvailableProjectFactories();

                // The metadata table structure is built from the names of the registered project
                // factories, so it must come after the factories are collected or added; otherwise
                // it would see no project types.
                MetadataTableStructure = new FOGMetadataTableStructure(ProjectFactories.AvailableNames.ToArray());

                PluginFactories.CollectAvailablePluginFactories();
            }
            catch (Exception e)
            {
                throw new Exception("Can't initialize base configuration parameters", e);
            }

            // Global settings are loaded outside the try block, so they throw their own "Can't
            // read global properties" wrapper instead of the base-parameter message.
            InitializeGlobalSettings();
        }

        /// <summary>
        /// Construct a new instance of the ConfigurationManager.  This constructor
        /// is responsible for loading the FOG's configuration informations from the
        /// well-known default site and the well-known project-specific settings.
        /// </summary>
        /// <param name="fogExtension">Handle to the IFogExtension which shares its FOG's
        /// repository descriptions with this configuration manager.</param>
        /// <param name="factories">Custom project factories (usually derived from default ones).</param>
        /// <param name="pluginFactories">Custom plugin factories (usually derived from default ones).</param>
        protected FogConfigurationManager(IFogExtension fogExtension, IEnumerable<ICalveNiaFactory> factories,
                                          IEnumerable<IPluginFactory> pluginFactories)
        {
            try
            {
                InitializeEssentialVariables(fogExtension);

                ProjectFactories.AddProjectFactories(factories);

                MetadataTableStructure = new FOGMetadataTableStructure(ProjectFactories.AvailableNames.ToArray());

                PluginFactories.AddPluginFactories(pluginFactories);
            }
            catch (Exception e)
            {
                throw new Exception("Can't initialize base configuration parameters", e);
            }

            InitializeGlobalSettings();
        }

        private void InitializeEssentialVariables(IFogExtension fogExtension)
        {
            Extension = fogExtension;
            Application = fogExtension.Application;
            m_repositoryDescription = new FogRepositoryDescription(fogExtension.FogApplication.Description);
            ProjectFactories = new CalveNiaFactories();
            PluginFactories = new FogPluginFactories();
        }



        private void InitializeGlobalSettings()
        {

            try
            {
                // The order matters here. The data directory must be known before the global
                // properties are built, because ConstructGlobalProperties reads its full name. The
                // install path is read from those properties afterwards.
                ApplicationDataDirectory = LocateApplicationDataDirectory();

                GlobalProperties = ConstructGlobalProperties();

                InitializeApplicationVersion();

                // The install directory is not derived from the executing assembly. It comes from
                // the "Install path" global property, so a missing property fails here and is
                // wrapped as "Can't read global properties".
                ApplicationDirectory = new DirectoryInfo(GlobalProperties.Get("Install path").ToString());

                if (ApplicationDirectory.Exists == false)
                {
                    throw new FogIncorrectInstallationException("Can't locate application directory");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Can't read global properties", e);
            }

            // These steps run only after ApplicationDirectory and ApplicationDataDirectory are
            // both set, since each of them builds paths from them.
            ValidateApplicationDirectories();

            m_userSettingsDir = GetOrCreateUserSettingsSubdirectory();

            SetUntitledMxdFilePath();
        }

        /// <summary>
        /// Customized constructors may override this method in case the FogProperties class is not suitable for them.
        /// </summary>
        /// <returns></returns>
        protected virtual IFOGGlobalProperies ConstructGlobalProperties()
        {
            return new FogGlobalProperties(m_repositoryDescription, ApplicationDataDirectory.FullName);
        }

        /// <summary>
        /// Validate the presence of the necessary application directories: both user's settings directory and common programdata one.
        /// </summary>
        protected virtual void ValidateApplicationDirectories()
        {
            if (ApplicationDirectory.Exists == false)
            {
                throw new Exception(Resources.CANT_FIND_APPLICATION_FOLDER);
            }

            if (ApplicationDataDirectory.Exists == false)
            {
                throw new Exception(Resources.CANT_FIND_APPLICATION_DATA_FOLDER);
            }

            try
            {
                // GetFiles returns an empty array when no file matches the pattern, so indexing
                // [0] throws. The catch below turns that, or a null file name, into the "Can't
                // open xml file" message.
                var tmplUserSettinsFile = ApplicationDirectory.GetFiles(m_repositoryDescription.TemplateUserSettingsFileName)[0];
                if (tmplUserSettinsFile.Exists == false)
                {
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                // The file name is only null-checked here, after the failure, so that the message
                // can say whether a name was configured at all.
                if (m_repositoryDescription.TemplateUserSettingsFileName != null)
                {
                    throw new Exception("Can't open xml file in:" + m_repositoryDescription.TemplateUserSettingsFileName, e);
                }

                throw new Exception("Can't open xml file: no file name is specified", e);
            }
        }

        /// <summary>
        /// Sets the untitled mxd file path.
        /// </summary>
        protected virtual void SetUntitledMxdFilePath()
        {
            var templateSource = new FileInfo(Path.Combine(ApplicationDirectory.FullName, m_repositoryDescription.UntitledMxdFileName));

            if (!templateSource.Exists)
            {
                throw new FogIncorrectInstallationException(string.Format(Resources.FOG_EXTENSION_IS_NOT_INSTALLED_PROPERLY_TEMPLATE, Extension.ApplicationDescription.ApplicationName) + Environment.NewLine + string.Format(Resources.CANT_FIND_FILE_TEMPLATE, templateSource.FullName));
            }

            // The blank map is run from a copy in the user's temp folder, not from the install
            // folder. The copy is made only when none exists yet, so an existing temp copy is kept
            // as it is.
            UntitledMxdFilePath = Path.Combine(Path.GetTempPath(), m_repositoryDescription.UntitledMxdFileName);
            if (!File.Exists(UntitledMxdFilePath))
            {
                templateSource.CopyTo(UntitledMxdFilePath, true);
            }

            // This points to the same temp path as UntitledMxdFilePath. It confirms the copy
            // really exists before any caller tries to open it.
            var unknownTemplate = new FileInfo(Path.Combine(Path.GetTempPath(), m_repositoryDescription.UntitledMxdFileName));
            if (!unknownTemplate.Exists)
            {
                throw new FogIncorrectInstallationException(string.Format(Resources.FOG_EXTENSION_IS_NOT_INSTALLED_PROPERLY_TEMPLATE, Extension.ApplicationDescription.ApplicationName) + Environment.NewLine + string.Format(Resources.CANT_FIND_FILE_TEMPLATE, unknownTemplate.FullName));
            }
        }

        private DirectoryInfo LocateApplicationDataDirectory()
        {
            string programData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Example: if CommonApplicationData is C:\ProgramData and the subpath is X\Y, this
            // gives C:\ProgramData\X\Y. Whether it exists is checked later by
            // ValidateApplicationDirectories.
            string fogRepositoryDirectoryPath = Path.Combine(programData, m_repositoryDescription.CommonProgramDataSubpath);
            return new DirectoryInfo(fogRepositoryDirectoryPath);
        }

        private DirectoryInfo GetOrCreateUserSettingsSubdirectory()
        {
            var dir = GetExistingUserSettingsSubdirectory();

            // GetExistingUserSettingsSubdirectory never returns null. The null check is only a
            // guard; the directory is created under the data directory when it is missing on disk.
            if (dir == null || dir.Exists == false)
            {
                dir = ApplicationDataDirectory.CreateSubdirectory(m_repositoryDescription.DefaultUserSettingsFolderName);
            }

            return dir;
        }

        private DirectoryInfo GetExistingUserSettingsSubdirectory()
        {
            return new DirectoryInfo(Path.Combine(ApplicationDataDirectory.FullName, m_repositoryDescription.DefaultUserSettingsFolderName));
        }

        private void InitializeApplicationVersion()
        {
            var execAssembly = Assembly.GetExecutingAssembly();
            // The version is taken from the assembly containing this class, not from the host
            // application. The empty check covers a Version whose string form is empty.
            FOGVersion = execAssembly.GetName().Version.ToString();

            if (string.IsNullOrEmpty(FOGVersion))
            {
                throw new Exception("Can't derive version values");
            }
        }

        /// <summary> Locate available project factories along with all the required references (assemblies).
        /// Project factories should implement the ICalveNiaFactory interface. </summary>
        /// <returns></returns>
        protected static IEnumerable<ICalveNiaFactory> LocateAvailableProjectFactories()
        {
            // Only assemblies that sit next to this class's own assembly and match CalveNia*.dll
            // are scanned for project factories.
            var pathResolver = new FogAbstractPluginLoaderFromDirectory<ICalveNiaFactory>()
                {
                    DirectoryPath = Path.GetDirectoryName(typeof(FogConfigurationManager).Assembly.Location),
                    AssemblyFileNameFilter = "CalveNia*.dll"
                };

            return pathResolver.Load();
        }

        /// <summary> Locate available plugin factories along with all the required references (assemblies).
        /// Plugin factories should derive from IPluginFactory. </summary>
        /// <returns></returns>
        protected static IEnumerable<IPluginFactory> LocateAvailablePluginFactories(string assemblyPath)
        {
            // A missing plugin folder is not an error. It simply yields no plugin factories.
            if (!FileSystemContext.Default.DirectoryExists(assemblyPath))
            {
                return Enumerable.Empty<IPluginFactory>();
            }

            var pathResolver = new FogAbstractPluginLoaderFromDirectory<IPluginFactory>()
            {
                DirectoryPath = assemblyPath,
                AssemblyFileNameFilter = "*Plugin.dll"
            };

            return pathResolver.Load();
        }

        #endregion constructors and Initialization

        #region exposed variables

        /// <summary>
        /// Refers to ArcMap COM interface
        /// </summary>
        public ESRI.ArcGIS.Framework.IApplication Application { get; private set; }

        /// <summary>
        /// Original FOG's object, set at construction.
        /// </summary>
        public IFogExtension Extension { get; private set; }

        /// <summary>
        /// Project types supported by this FogConfigurationManager.
        /// </summary>
        private CalveNiaFactories ProjectFactories { get; set; }

        /// <summary>
        /// Returns a collection of plugin factories available to this FogConfigurationManager.
        /// </summary>
        public IFogPluginFactories PluginFactories { get; set; }

        /// <summary>
        /// Returns an untitled mxd full path.        
        /// </summary>
        public string UntitledMxdFilePath { get; private set; }

        public string MetadataXmlFileName { get { return m_repositoryDescription.MetadataXmlFileName; } }

        #endregion exposed variables

        #region IRepositoryConfitTool Members

        ///<summary>
        ///Get corrent user
        ///</summary>
        public IFogUser CurrentUser
        {
            get { return m_currentUser; }

            // When the user changes or logs off, the outgoing user's name is kept in LastUserName.
            // Setting null when no user is current leaves LastUserName unchanged.
            protected set
            {
                if (m_currentUser != null)
                {
                    LastUserName = m_currentUser.UserName;
                }
                m_currentUser = value;
            }
        }

        /// <summary> name of the previous user before the current user was changed or logged off</summary>
        public string LastUserName { get; private set; }

        #region FOG Names

        ///<summary>
        ///Get default optional folder name
        ///</summary>
        public string DefaultOptionalFolderName
        {
            get { return m_repositoryDescription.DefaultOptionalFolderName; }
        }

        ///<summary>
        ///Get raster folder name
        ///</summary>
        public string DefaultRasterFolderName
        {
            get { return m_repositoryDescription.DefaultRasterFolderName; }
        }

        ///<summary>
        ///Get default urban folder name
        ///</summary>
        public string DefaultUrbanFolderName
        {
            get { return m_repositoryDescription.DefaultUrbanFolderName; }
        }

        ///<summary>
        ///Get diary file name
        ///</summary>
        public string DiaryTxtFilename
        {
            get { return m_repositoryDescription.DiaryTxtFilename; }
        }

        /// <summary>
        /// Get FOG's version
        /// </summary>
        public string FOGVersion { get; private set; }

        /// <summary>
        /// The application install directory that contains the template user settings file.
        /// </summary>
        private DirectoryInfo ApplicationDirectory
        {
            get; set;
        }

        /// <summary>
        /// The directory under CommonApplicationData that contains the templates and
        /// the user specific settings.
        /// </summary>
        private DirectoryInfo ApplicationDataDirectory
        {
            get; set;
        }

        public string ApplicationDataPath
        {
            get { return ApplicationDataDirectory.FullName; }
        }

        ///<summary>
        ///Get GDB Model Folder Name
        ///</summary>
        public string GDBModelFolderName
        {
            get { return m_repositoryDescription.GdbModelFolderName; }
        }

        ///<summary>
        ///Get GDB Site Folder Name
        ///</summary>
        public string GdbSiteFolderName
        {
            get { return m_repositoryDescription.GdbSiteFolderName; }
        }

        ///<summary>
        ///Get Templates Folder Name
        ///</summary>
        public string TemplatesFolderName
        {
            get { return m_repositoryDescription.TemplatesFolderName; }
        }

        ///<summary>
        ///Get Templates Unknown Folder Name
        ///</summary>
        public string TemplatesUnknownFolderName
        {
            get { return m_repositoryDescription.TemplatesUnknownFolderName; }
        }

        ///<summary>
        ///Get Templates WGS Folder Name
        ///</summary>
        public string TemplatesWgsFolderName
        {
            get { return m_repositoryDescription.TemplatesWgsFolderName; }
        }

        ///<summary>
        ///Get Templates Model Folder Name
        ///</summary>
        public string TemplatesModelFolderName
        {
            get { return m_repositoryDescription.TemplatesModelFolderName; }
        }

        ///<summary>
        ///Get Templates Site Folder Name
        ///</summary>
        public string TemplatesSiteFolderName
        {
            get { return m_repositoryDescription.TemplatesSiteFolderName; }
        }

        ///<summary>
        ///Get computation Catalogue Folder Name
        ///</summary>
        public string ComputationCatalogueFolderName
        {
            get { return m_repositoryDescription.ComputationCatalogueFolderName; }
        }

        ///<summary>
        ///Get time Series Catalogue Folder Name
        ///</summary>
        public string TimeSeriesCatalogueFolderName
        {
            get { return m_repositoryDescription.TimeSeriesCatalogueFolderName; }
        }

        ///<summary>
        ///Get model Catalogue Folder Name
        ///</summary>
        public string ModelCatalogueFolderName
        {
            get { return m_repositoryDescription.ModelCatalogueFolderName; }
        }

        ///<summary>
        ///Get site Catalogue Folder Name
        ///</summary>
        public string SiteCatalogueFolderName
        {
            get { return m_repositoryDescription.SiteCatalogueFolderName; }
        }

        #endregion FOG Names

        #region XML Tables

        public IFogMetadataTableStructure MetadataTableStructure { get; private set; }

        #endregion XML Tables

        public IFOGGlobalProperies GlobalProperties { get; private set; }

        public bool IsProjectAvailable(ProjectTypes projectType)
        {
            // With no extension there is nothing to look up, so every project type is reported as
            // unavailable and unlicensed.
            if (Extension == null)
            {
                return false;
            }

            return GetProjectTypeConfiguration(projectType) != null;
        }

        public bool IsProjectLicensed(ProjectTypes projectType)
        {
            if (Extension == null)
            {
                return false;
            }

            return Extension.License.IsProjectTypeLicensed(projectType);
        }

        public ICalveNia CreateProjectObject(ProjectTypes projectType, string mxdFilePath, ICalveNiaMetadata metadata)
        {
            // Any failure while creating or initialising the project is logged and turned into a
            // null return, so callers must check for null. Null is also returned when the project
            // type is unavailable.
            try
            {
                if (IsProjectAvailable(projectType))
                {
                    ICalveNiaFactory factory = ProjectFactories.GetProjectFactory(projectType);

                    // The factory's product is cast to the concrete CalveNia type because Init
                    // is called on it. A factory returning another ICalveNia type fails the cast
                    // and ends in the null return.
                    CalveNia project = (CalveNia)factory.InstantiateProject();

                    project.Init(this, mxdFilePath, metadata);
                    
                    return project;
                }
            }
            catch (Exception e)
            {
                // Log error message
                new FOGException(Resources.UNABLE_TO_CREATE_PROJECT + " '" + mxdFilePath + "'", e, true);
            }

            return null;
        }

        public ICalveNiaUpdator CreateUpdater(ICalveNia project, ApplicationContext context)
        {
            if (IsProjectAvailable(project.ProjectType))
            {
                // The project factory must also implement ICalveNiaUpdaterFactory; otherwise
                // this cast throws. Unlike CreateProjectObject, that exception is not caught here.
                ICalveNiaUpdaterFactory factory = (ICalveNiaUpdaterFactory)ProjectFactories.GetProjectFactory(project.ProjectType);

                return factory.CreateUpdater(project, context);
            }

            return null;
        }

        /// <summary> Call this method every time after the configuration manager gets copied
        /// to reload all necessary configuration stuff (like Xml logic tables). </summary>
        public void LoadXmlConfiguration()
        {
            try
            {
                // Each load step has its own try block, so a failure is logged and the following
                // steps still run.
                MetadataTableStructure.LoadXmlConfiguration();
            }
            catch (Exception ex)
            {
                new FOGException("Can't load empty configuration: " + ex, null, true);
            }

            try
            {
                var config = FOGConfiguration.CreateApplicationConfig(Path.Combine(ApplicationDirectory.FullName, m_repositoryDescription.ApplicationTasksFileName));
                if (config != null)
                {
                    // Each call appends another configuration to the list, and nothing clears the
                    // list first. GetProjectConfiguration returns the first entry whose
                    // ConfigurationType matches.
                    m_calveNiaConfigList.Add((IFOGBaseProjectConfiguration)config);
                }
                else
                {
                    new FOGException("Can't load special configuration", null, true);
                }
            }
            catch (Exception ex)
            {
                new FOGException("Can't load special configuration :" + ex, null, true);
            }

            foreach (var item in m_calveNiaConfigList)
            {
                try
                {
                    // LoadXMLConfiguration is called on every configuration in the list, including
                    // entries appended by earlier calls.
                    if (item.LoadXMLConfiguration() == false)
                    {
                        new FOGException("Can't load project configuration:" + item.ConfigurationType, null, true);
                    }
                }
                catch (Exception e)
                {
                    new FOGException("Can't load project configuration :" + e, null, true);
                }
            }
        }

        public void UpdateXmlConfiguration()
        {
            try
            {
                MetadataTableStructure.LoadXmlConfiguration();
            }
            catch (Exception ex)
            {
                new FOGException("Can't load empty configuration: " + ex, null, true);
            }
        }

        public IEnumerable<ProjectTypes> AvailableProjectTypes
        {
            get { return ProjectFactories.AvailableProjectTypes; }
        }

        public IEnumerable<ICalveNiaTypeConfiguration> AvailableProjectTypeConfigurations
        {
            get { return ProjectFactories.AvailableProjectTypeConfigurations; }
        }

        public ICalveNiaTypeConfiguration GetProjectTypeConfiguration(ProjectTypes projectType)
        {
            return ProjectFactories.GetProjectTypeConfiguration(projectType);
        }

        public ProjectTypes GetProjectTypeByEngineName(string name)
        {
            return ProjectFactories.GetProjectTypeByEngineName(name);
        }

        public IFOGBaseProjectConfiguration GetProjectConfiguration(ProjectTypes projectType)
        {
            // This is a linear search that returns the first match, or null when no configuration
            // of that type was loaded.
            foreach (var item in m_calveNiaConfigList)
            {
                if (item.ConfigurationType == projectType)
                {
                    return item;
                }
            }

            return null;
        }

        public int GetDefaultSpatialReferenceCode(ProjectTypes projectType)
        {
            var factory = ProjectFactories.GetProjectFactory(projectType);

            if (factory != null)
            {
                return factory.DefaultSpatialReferenceCode;
            }

            // Zero is returned when no factory is registered for the project type.
            // GetTemplateCustom*GDBPath compares against this value.
            return 0;
        }

        public LicenseModuleType GetModuleTypeForProject(ProjectTypes projectType)
        {
            var factory = ProjectFactories.GetProjectFactory(projectType);

            if (factory != null)
            {
                return factory.LicenseType;
            }

            // Types with no registered factory fall back to BaseDevelop.
            return LicenseModuleType.BaseDevelop;
        }

        public string GDBTemplatesFolderNames(ProjectTypes projectType)
        {
            ICalveNiaFactory factory = ProjectFactories.GetProjectFactory(projectType);

            if (factory != null)
            {
                return factory.GdbTemplatesFolderName;
            }

            // Null is returned for an unknown type. The template path methods pass this straight
            // into GetDirectories or Path.Combine.
            return null;
        }

        /// <summary>
        /// Retrieving the TemplateUserSettings.XML path 
        /// </summary>
        private string TemplateUserSettingsFilePath
        {
            get
            {
                // This property is null until the install directory has been set during
                // construction.
                if (ApplicationDirectory == null)
                {
                    return null;
                }

                return Path.Combine(ApplicationDirectory.FullName, m_repositoryDescription.TemplateUserSettingsFileName);
            }
        }

        ///<summary>
        ///Create a new user
        ///</summary>
        ///<param name="userName">Sets username</param>
        public bool AddUser(string userName)
        {
            // m_users is only filled by UpdateUsersIfNecessary, so this method calls it before
            // reading the dictionary.
            if (userName != null && UpdateUsersIfNecessary() && !m_users.ContainsKey(userName))
            {
                try
                {
                    var fi = new FileInfo(TemplateUserSettingsFilePath);

                    if (fi.Exists)
                    {
                        // Each user is a copy of the template settings file, named <userName>.xml
                        // in the user settings directory. CopyTo without overwrite throws if that
                        // file already exists; the exception is logged and the method returns
                        // false.
                        var tfi = fi.CopyTo(Path.Combine(m_userSettingsDir.FullName, userName + ".xml"));
                        if (tfi.Exists)
                        {
                            IFogUser newUser = new FogUser(tfi);
                            // The dictionary key is the UserName that FogUser reads, not the
                            // userName argument passed in.
                            m_users.Add(newUser.UserName, newUser);
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    new FOGException(Resources.CANT_ADD_USER + " '" + userName + "'", ex, true);
                }
            }
            return false;
        }

        ///<summary>
        ///Looks up a user by username in the Users file
        ///</summary>
        ///<param name="userName">Username of user to find</param>
        ///<returns>an IFogUser object</returns>
        public IFogUser GetUser(string userName)
        {
            IFogUser user = null;

            // The user list is loaded from disk only once, on first use. Later lookups use that
            // cached list. Keys ignore case, so "Anna" and "anna" find the same user.
            if (userName != null && UpdateUsersIfNecessary())
            {
                m_users.TryGetValue(userName, out user);
            }

            return user;
        }

        ///<summary>
        ///Get all user names
        ///</summary>
        ///<returns>a string array of user names</returns>
        public string[] GetAllUserNames()
        {
            // Null, not an empty array, is returned when the user files can't be read.
            string[] names = null;

            if (UpdateUsersIfNecessary())
            {
                names = new string[m_users.Keys.Count];
                m_users.Keys.CopyTo(names, 0);
            }
            return names;
        }

        ///<summary>
        ///Remove a user
        ///</summary>
        ///<param name="userName">Username of user to remove</param>
        public void RemoveUser(string userName)
        {
            try
            {
                IFogUser user = GetUser(userName);
                if (user != null)
                {
                    m_users.Remove(user.UserName);
                    // The user is removed from the cache before its file is deleted. If Delete
                    // throws, the user is already gone from the list and the exception is rethrown
                    // with the user name.
                    user.Delete();
                }
            }
            catch (Exception ex)
            {
                if (userName != null)
                {
                    throw new Exception(Resources.UNABLE_TO_REMOVE_USER + " '" + userName + "'", ex);
                }
                throw new Exception(Resources.UNABLE_TO_REMOVE_USER_WO_USERNAME);
            }
        }

        ///<summary>
        ///Look up a user by user name, set it as the current user if found
        ///</summary>
        ///<param name="userName">Username of user to set as current user</param>
        ///<returns>true if found</returns>
        public bool SetCurrentUserByName(string userName)
        {
            IFogUser user = GetUser(userName);

            if (user != null)
            {
                // The outgoing user's settings are saved before the switch. If the name is not
                // found, the current user is left unchanged.
                if (CurrentUser != null)
                {
                    CurrentUser.SaveSettings();
                }

                CurrentUser = user;
                return true;
            }

            return false;
        }

        ///<summary>
        ///Clear the current user
        ///</summary>
        public void Logoff()
        {
            if (CurrentUser != null)
            {
                CurrentUser.SaveSettings();
            }

            CurrentUser = null;
        }

        ///<summary>
        ///Get FOG time string
        ///</summary>
        ///<returns>time string in FOG settings format</returns>
        public string GetTimeString()
        {
            return m_repositoryDescription.GetTimeString();
        }

        ///<summary>
        ///Opens ArcMap with the untitled mxd.
        ///</summary>
        ///<param name="justNewButton">Specify if to just open a new canvas</param>
        ///<returns>True on sucess.</returns>
        public bool ShowUntitledMxd(bool justNewButton)
        {
            try
            {
                if (justNewButton)
                {
                    // This looks up the host's command by its fixed command ID and runs it to open
                    // an empty document. If the command is not found, the method still returns
                    // true.
                    var newDocCommand = FOG.Common.ApplicationContext.Current.GetCommandItem("{A33D9401-7ED5-11D0-8D7C-0080C7A4557D}");

                    if (newDocCommand != null)
                    {
                        // Open empty ArcMap
                        newDocCommand.Execute();
                    }
                }
                else
                {
                    // Assigning this opens the temp copy of the blank map unless it is already the
                    // open document.
                    CurrentMxdFile = UntitledMxdFilePath;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        ///<summary>
        ///Returns a path to the current map that is open in ArcMap
        ///Returns String.Empty if there is no map open in ArcMap.
        ///</summary>
        public string CurrentMxdFile
        {
            get
            {
                try
                {
                    // The last entry in Templates is treated as the open document. When the list
                    // is empty the index is -1 and throws, which gives String.Empty.
                    return Application.Templates[Application.Templates.Count - 1];
                }
                catch (Exception)
                {
                }

                return String.Empty;
            }

            set
            {
                try
                {
                    // The comparison ignores case, so reassigning the same path in different case
                    // does not reopen the document.
                    if (string.Equals(CurrentMxdFile, value, StringComparison.CurrentCultureIgnoreCase) == false)
                    {
                        Application.OpenDocument(value);
                    }
                }
                catch (Exception ex)
                {
                    new FOGException(Resources.ERROR_OPEN_PROJECT + " '" + value + "' in TOC", ex, true);
                }
            }
        }

        public string GetTemplateWGSModelGDBPath(ProjectTypes projectType)
        {
            return GetTemplateModelGDBPath(projectType, TemplatesWgsFolderName);
        }

        public string GetTemplateWGSSiteGDBPath(ProjectTypes projectType)
        {
            return GetTemplateSiteGDBPath(projectType, TemplatesWgsFolderName);
        }

        public string GetTemplateCustomModelGDBPath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            string name = String.Empty;

            // The default spatial reference code selects the WGS folder, an unknown coordinate
            // system selects the unknown folder, and any other reference uses its Name as the
            // folder name. An unregistered project type has default code 0.
            if (spatialReference.FactoryCode == GetDefaultSpatialReferenceCode(projectType))
            {
                name = TemplatesWgsFolderName;
            }
            else if (spatialReference is IUnknownCoordinateSystem)
            {
                name = TemplatesUnknownFolderName;
            }
            else
            {
                name = spatialReference.Name;
            }

            return GetTemplateModelGDBPath(projectType, name);
        }

        public string GetTemplateCustomSiteGDBPath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            string name = String.Empty;

            if (spatialReference.FactoryCode == GetDefaultSpatialReferenceCode(projectType))
            {
                name = TemplatesWgsFolderName;
            }
            else if (spatialReference is IUnknownCoordinateSystem)
            {
                name = TemplatesUnknownFolderName;
            }
            else
            {
                name = spatialReference.Name;
            }

            return GetTemplateSiteGDBPath(projectType, name);
        }

        public string GetNewModelTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            // Unlike the lookup methods, this only builds the path and never checks that it
            // exists. Example: <data>\<Templates>\<gdb folder>\<SR name>\<Model>.
            string path = Path.Combine(ApplicationDataDirectory.FullName, TemplatesFolderName);

            path = Path.Combine(path, GDBTemplatesFolderNames(projectType));
            path = Path.Combine(path, spatialReference.Name);
            path = Path.Combine(path, TemplatesModelFolderName);

            return path;
        }

        public string GetNewSiteTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            string path = Path.Combine(ApplicationDataDirectory.FullName, TemplatesFolderName);

            path = Path.Combine(path, GDBTemplatesFolderNames(projectType));
            path = Path.Combine(path, spatialReference.Name);
            path = Path.Combine(path, TemplatesSiteFolderName);

            return path;
        }

        #region Private methods

        ///<summary>
        ///Check if users variable is instantiated and load users if it is not.
        ///</summary>
        ///<returns>bool</returns>
        private bool UpdateUsersIfNecessary()
        {
            if (m_users == null)
            {
                m_users = new SortedDictionary<string, IFogUser>(StringComparer.CurrentCultureIgnoreCase);

                try
                {
                    // Every *.xml file in the user settings directory becomes one user. Two files
                    // with the same UserName (ignoring case) make Add throw; the method then
                    // returns false but keeps the partly filled dictionary, so later calls return
                    // true without reloading.
                    var files = m_userSettingsDir.GetFiles("*.xml");

                    foreach (var fileInfo in files)
                    {
                        IFogUser newUser = new FogUser(fileInfo);
                        m_users.Add(newUser.UserName, newUser);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        private string GetTemplateSiteGDBPath(ProjectTypes projectType, string projectSubDirectoryName)
        {
            try
            {
                DirectoryInfo appDataDir = ApplicationDataDirectory;

                if (appDataDir != null && appDataDir.Exists)
                {
                    // The search walks Templates\<project gdb folder>\<sub>\<Site>\<urban>\<gdb
                    // site folder>. The names go in as GetDirectories patterns, so wildcard
                    // characters in them would match too.
                    foreach (DirectoryInfo di1 in appDataDir.GetDirectories(TemplatesFolderName, SearchOption.TopDirectoryOnly))
                    {
                        foreach (DirectoryInfo di2 in di1.GetDirectories(GDBTemplatesFolderNames(projectType), SearchOption.TopDirectoryOnly))
                        {
                            foreach (DirectoryInfo di3 in di2.GetDirectories(projectSubDirectoryName, SearchOption.TopDirectoryOnly))
                            {
                                foreach (DirectoryInfo di4 in di3.GetDirectories(TemplatesSiteFolderName, SearchOption.TopDirectoryOnly))
                                {
                                    // Only the first urban folder found is checked. The method
                                    // returns from inside the loop, so other matches are never
                                    // looked at.
                                    foreach (DirectoryInfo di5 in di4.GetDirectories(DefaultUrbanFolderName, SearchOption.TopDirectoryOnly))
                                    {
                                        var di6 = di5.GetDirectories(GdbSiteFolderName, SearchOption.TopDirectoryOnly);
                                        return (di6.Length > 0) ? di6[0].FullName : null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            return null;
        }

        private string GetTemplateModelGDBPath(ProjectTypes projectType, string projectSubDirectoryName)
        {
            try
            {
                DirectoryInfo appDataDir = ApplicationDataDirectory;

                if (appDataDir != null && appDataDir.Exists)
                {
                    foreach (DirectoryInfo di1 in appDataDir.GetDirectories(TemplatesFolderName, SearchOption.TopDirectoryOnly))
                    {
                        foreach (DirectoryInfo di2 in di1.GetDirectories(GDBTemplatesFolderNames(projectType), SearchOption.TopDirectoryOnly))
                        {
                            foreach (DirectoryInfo di3 in di2.GetDirectories(projectSubDirectoryName, SearchOption.TopDirectoryOnly))
                            {
                                // This is the same walk as the site lookup but without the urban
                                // level: Templates\<project gdb folder>\<sub>\<Model>\<gdb model
                                // folder>. The first model folder found decides the result.
                                foreach (DirectoryInfo modelDir in di3.GetDirectories(TemplatesModelFolderName, SearchOption.TopDirectoryOnly))
                                {
                                    var modelGdbDir = modelDir.GetDirectories(GDBModelFolderName, SearchOption.TopDirectoryOnly);
                                    return (modelGdbDir.Length > 0) ? modelGdbDir[0].FullName : null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            return null;
        }

        #endregion Private methods

        #endregion IRepositoryConfitTool Members
    }
}
