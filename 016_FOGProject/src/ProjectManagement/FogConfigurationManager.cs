/*
 * Builds and holds the application-level state of the FOG extension running inside an ArcGIS
 * application. Construction runs in a fixed order. First the extension, the repository description
 * and the empty factory registries are set. Then the project and plugin factories are filled and
 * the metadata structure is built from the project type names. Only after that are the install and
 * data directories checked and the untitled map document copied to the temp folder. The repository
 * description supplies the folder and file names used later for user settings, XML configuration
 * and template geodatabase lookups. User settings are XML files loaded lazily into a
 * case-insensitive dictionary, and project configurations exist only after LoadXmlConfiguration
 * has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;


namespace FOG.Project.ProjectManagement
{
    /// <summary>
    /// This class is supposed to be an "object tree root" on application level.
    /// All application-level must be located in this class or be locared by traversing attribute of this class.
    /// The example of application-level object is License
    /// </summary>
    public class FogConfigurationManager : IFogConfigurationManager, IFogPluginFactoriesProvider, ICalveNiaUpdaterFactory
    {
        #region Internal objects
        /// <summary>
        /// Root directory of user xml files
        /// </summary>
        private DirectoryInfo m_userSettingsDir;
        /// <summary>
        /// Current user settings
        /// </summary>
        private SortedDictionary<string, IFogUser> m_users;
        /// <summary>
        /// Configuration of available projects
        /// </summary>
        private readonly List<IFOGBaseProjectConfiguration> m_calveNiaConfigList = new List<IFOGBaseProjectConfiguration>();

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor builds basic attributes of application framework
        /// </summary>
        /// <param name="fogExtension">Link to extension is generated before this call</param>
        public FogConfigurationManager(IFogExtension fogExtension)
        {
            // Failures in factory discovery, metadata setup or sample data setup are wrapped in
            // one exception with a fixed message. The directory checks run after this try, so
            // their exceptions are not wrapped again by this constructor.
            try
            {
                // Must run first: it creates the empty ProjectFactories and PluginFactories
                // registries that the next lines fill.
                InitializeEssentialVariables(fogExtension);
                ProjectFactories.CollectAvailableProjectFactories();
                // Built after collection because the metadata structure receives the names of the
                // project factories found by the previous line.
                MetadataTableStructure = new FOGMetadataTableStructure(ProjectFactories.AvailableNames.ToArray());
                PluginFactories.CollectAvailablePluginFactories();
                // Needs the collected project factories, since it asks each one for a sample data
                // manager.
                InitializeSampleDataManagers();
            }
            catch (Exception ex)
            {
                throw new Exception("Can't initialize base configuration parameters", ex);
            }
            InitializeGlobalSettings();
        }
        /// <summary>
        /// Takes ready factory sequences instead of collecting them. Unlike the public constructor
        /// it does not call InitializeSampleDataManagers, so the sample data dictionary stays null
        /// for instances built this way.
        /// </summary>
        protected FogConfigurationManager(IFogExtension fogExtension, IEnumerable<ICalveNiaFactory> factories, IEnumerable<IPluginFactory> pluginFactories)
        {
            try
            {
                InitializeEssentialVariables(fogExtension);
                ProjectFactories.AddProjectFactories(factories);
                MetadataTableStructure = new FOGMetadataTableStructure(ProjectFactories.AvailableNames.ToArray());
                PluginFactories.AddPluginFactories(pluginFactories);
            }
            catch (Exception ex)
            {
                throw new Exception("Can't initialize base configuration parameters", ex);
            }
            InitializeGlobalSettings();
        }

        /// <summary>
        /// Repository description is a unique ID for repository 
        /// </summary>
        public IFogInvariantRepositoryDescription RepositoryDescription
        {
            // Exposes the object held in m_repositoryDescription through its read-only interface.
            get { return m_repositoryDescription; }
        }

        /// <summary>
        /// Created from the FOG application description in InitializeEssentialVariables; its names
        /// drive the directory and file lookups in this class.
        /// </summary>
        private FogRepositoryDescription m_repositoryDescription;

        private void InitializeEssentialVariables(IFogExtension fogExtension)
        {
            Extension = fogExtension;
            Application = fogExtension.Application;
            // Reads fogExtension.FogApplication, so fogExtension and its application object must
            // be non-null. A null here throws, and the calling constructor wraps that exception.
            m_repositoryDescription = new FogRepositoryDescription(fogExtension.FogApplication.Description);
            ProjectFactories = new CalveNiaFactories();
            PluginFactories = new FogPluginFactories();
            // Stored as the string form of the full application version.
            FogApplicationVersion = fogExtension.FogApplication.Version.FullApplicationVersion.ToString();
        }

        /// <summary>
        /// Locates application directories, reads global properties and prepares user settings
        /// </summary>
        private void InitializeGlobalSettings()
        {
            /* Directory creation and locating (possible sequence of hard checks is on there)*/
            try
            {
                // Only builds a DirectoryInfo; the folder is not created here, and
                // ValidateApplicationDirectories checks later that it exists.
                ApplicationDataDirectory = LocateApplicationDataDirectory();
                // Virtual factory call; the base version gives the global properties the
                // repository description and the data directory path.
                GlobalProperties = ConstructGlobalProperties();
                // The install directory comes from the "Install path" global property. If that
                // value is null, ToString throws, and like the explicit check below the error ends
                // up wrapped in the "Can't read global properties" exception.
                ApplicationDirectory = new DirectoryInfo(GlobalProperties.Get("Install path").ToString());
                if (!ApplicationDirectory.Exists)
                {
                    throw new FogIncorrectInstallationException("Can't locate application directory");
                }

            }
            catch (Exception ex)
            {
                // Every failure in this block, including the FogIncorrectInstallationException
                // above, reaches callers as a plain Exception with the original as its inner
                // exception.
                throw new Exception("Can't read global properties", ex);
            }

            // Runs outside the try, so its exceptions propagate exactly as thrown.
            ValidateApplicationDirectories();
            // Yields an existing directory: the settings subfolder under the data directory is
            // created when absent.
            m_userSettingsDir = GetOrCreateUserSettingsSubdirectory();

			// Must follow the directory checks because it reads ApplicationDirectory and needs the
			// install to be valid.
			SetUntitledMxdFilePath();
		}

        /// <summary>
        /// Derived classes can supply their own global properties; the base version needs
        /// ApplicationDataDirectory to be set already.
        /// </summary>
        protected virtual IFOGGlobalProperies ConstructGlobalProperties()
        {
            return new FogGlobalProperties(m_repositoryDescription, ApplicationDataDirectory.FullName);
        }

        /// <summary>
        /// Virtual so derived classes can replace the checks. The base version requires both
        /// directories to exist and the template user settings file to be present in the install
        /// directory.
        /// </summary>
        protected virtual void ValidateApplicationDirectories()
        {
            if (!ApplicationDirectory.Exists)
            {
                throw new Exception(Resources.CANT_FIND_APPLICATION_FOLDER);
            }
            /* Directory check (more of application configuration settings of xml type)*/
            //Check for template user settings xml file
            if (!ApplicationDataDirectory.Exists)
            {
                throw new Exception(Resources.CANT_FIND_APPLICATION_DATA_FOLDER);
            }

            try
            {
                // GetFiles returns an empty array when no file matches the template name, and
                // indexing it throws. The catch below turns that into the "Can't open xml file"
                // exception.
                FileInfo templateSettingsFile = ApplicationDirectory.GetFiles(RepositoryDescription.TemplateUserSettingsFileName)[0];
                if (!templateSettingsFile.Exists)
                {
                    // Thrown only to reach the catch below, which builds the message.
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                // Chooses the message by whether a template file name is configured at all.
                if (RepositoryDescription.TemplateUserSettingsFileName != null)
                {
                    throw new Exception("Can't open xml file in:" + RepositoryDescription.TemplateUserSettingsFileName, e);
                }
                else
                {
                    throw new Exception("Can't open xml file: no file name is specified", e);
                }
            }		
		}

		/// <summary>
		/// Virtual; the base version requires the untitled map template in the install directory,
		/// copies it into the temp folder and points UntitledMxdFilePath at that copy.
		/// </summary>
		protected virtual void SetUntitledMxdFilePath()
        {
		    FileInfo templateMxdFile = new FileInfo(Path.Combine(ApplicationDirectory.FullName, RepositoryDescription.UntitledMxdFileName));
		    if (!templateMxdFile.Exists)
		    {
		        throw new FogIncorrectInstallationException(string.Format(Resources.FOG_EXTENSION_IS_NOT_INSTALLED_PROPERLY_TEMPLATE, this.Extension.ApplicationDescription.ApplicationName) + Environment.NewLine
		            + string.Format(Resources.CANT_FIND_FILE_TEMPLATE, templateMxdFile.FullName));
		    }

		    // Uses the template's file name under Path.GetTempPath(). For example, a temp path of
		    // C:\Temp\ and a name of Untitled.mxd give C:\Temp\Untitled.mxd.
		    UntitledMxdFilePath = Path.Combine(Path.GetTempPath(), RepositoryDescription.UntitledMxdFileName);

            // A copy already in the temp folder is reused rather than refreshed from the template;
            // the template is copied only when no copy exists.
            if (!File.Exists(UntitledMxdFilePath))
            {
                templateMxdFile.CopyTo(UntitledMxdFilePath, true);
            }

            // Re-checks the temp copy after the copy attempt, so a missing copy ends construction
            // with an installation error naming the temp file.
            var untitledFile = new FileInfo(Path.Combine(Path.GetTempPath(), RepositoryDescription.UntitledMxdFileName));
		    if (!untitledFile.Exists)
		    {
		        throw new FogIncorrectInstallationException(string.Format(Resources.FOG_EXTENSION_IS_NOT_INSTALLED_PROPERLY_TEMPLATE, this.Extension.ApplicationDescription.ApplicationName) + Environment.NewLine
                    + string.Format(Resources.CANT_FIND_FILE_TEMPLATE, untitledFile.FullName));
            }
        }
        /// <summary>
        /// Combines the machine-wide common application data folder with the repository's subpath;
        /// the result may not exist yet.
        /// </summary>
        private DirectoryInfo LocateApplicationDataDirectory()
        {
            var commonAppdataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var appsDataPath = Path.Combine(commonAppdataFolder, m_repositoryDescription.CommonProgramDataSubpath);
            return new DirectoryInfo(appsDataPath);
        }

        /// <summary>
        /// The returned directory is stored in m_userSettingsDir and holds one XML settings file
        /// per user.
        /// </summary>
        private DirectoryInfo GetOrCreateUserSettingsSubdirectory()
        {
            DirectoryInfo directoryInfo = GetExistingUserSettingsSubdirectory();
            // GetExistingUserSettingsSubdirectory only builds a DirectoryInfo, so existence on
            // disk decides whether the folder is created.
            if (directoryInfo == null || !directoryInfo.Exists)
            {
                // CreateSubdirectory creates the folder under ApplicationDataDirectory, and
                // returns it without error if it already exists.
                directoryInfo = ApplicationDataDirectory.CreateSubdirectory(RepositoryDescription.DefaultUserSettingsFolderName);
            }
            return directoryInfo;
        }

        private DirectoryInfo GetExistingUserSettingsSubdirectory()
        {
            return new DirectoryInfo(Path.Combine(ApplicationDataDirectory.FullName, RepositoryDescription.DefaultUserSettingsFolderName));
        }

        /// <summary>
        /// Loads project factories from the assemblies named CalveNia*.dll that sit in the same
        /// folder as the assembly containing this class.
        /// </summary>
        protected static IEnumerable<ICalveNiaFactory> LocateAvailableProjectFactories()
        {
            var pluginLoader = new FogAbstractPluginLoaderFromDirectory<ICalveNiaFactory>
            {
                DirectoryPath = Path.GetDirectoryName(typeof(FogConfigurationManager).Assembly.Location),
                AssemblyFileNameFilter = "CalveNia*.dll"
            };
            return pluginLoader.Load();
        }


        /// <summary>
        /// Returns an empty sequence when the folder does not exist, instead of running the loader.
        /// Otherwise it loads factories from the assemblies matching *Plugin.dll in that folder.
        /// </summary>
        protected static IEnumerable<IPluginFactory> LocateAvailablePluginFactories(string assemblyPath)
        {
            if (!FileSystemContext.Default.DirectoryExists(assemblyPath))
            {
                return Enumerable.Empty<IPluginFactory>();
            }
            var pluginLoader = new FogAbstractPluginLoaderFromDirectory<IPluginFactory>
            {
                DirectoryPath = assemblyPath,
                AssemblyFileNameFilter = "*Plugin.dll"
            };
            return pluginLoader.Load();
        }

        #endregion

        #region Standard FOG UI context

        /// <summary>
        /// Arc GIS Application facade
        /// </summary>
        public IApplication Application { get; private set; }
        /// <summary>
        /// Set once from the constructor argument; IsProjectAvailable and IsProjectLicensed answer
        /// false while it is null.
        /// </summary>
        public IFogExtension Extension { get; private set; }

        /// <summary>
        /// Project factories (are not set into interface as this is implementation detail)
        /// </summary>
        private CalveNiaFactories ProjectFactories { get; set; }
        /// <summary>
        /// Plugin factories
        /// </summary>
        public IFogPluginFactories PluginFactories { get; set; }

        /// <summary>
        /// Path to the temporary untitled mxd file which is copied from the installed template.
        /// </summary>
        public string UntitledMxdFilePath { get; private set; }

        /// <summary>
        /// Currently selected user
        /// </summary>
        public IFogUser CurrentUser
        {
            get { return m_currentUser; }
            // Protected, so only this class and derived classes switch users; SetCurrentUserByName
            // and Logoff go through here.
            protected set
            {
                // Store last user name
                if (m_currentUser != null)
                {
                    // Records the outgoing user's name whenever a user was set, even when the new
                    // value is the same user or null. The first assignment leaves LastUserName
                    // untouched.
                    LastUserName = m_currentUser.UserName;
                }
                m_currentUser = value;
            }
        }

        /// <summary>
        /// Last user name is being set when user name is changed.
        /// </summary>
        public string LastUserName { get; private set; }
        // Internals:
        private IFogUser m_currentUser;

        /// <summary>
        /// Filled in InitializeEssentialVariables from the FOG application's full version.
        /// </summary>
        public string FogApplicationVersion { get; private set; }

        /// <summary>
        /// Passes through the repository description, like the folder name properties below.
        /// </summary>
        public string MetadataXmlFileName { get { return m_repositoryDescription.MetadataXmlFileName; } }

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

        #endregion  // PUBLIC DATA MEMBER

        #region Private data
        /// <summary>
        /// Application directory - where template xml is installed
        /// </summary>
        private DirectoryInfo ApplicationDirectory { get; set; }
        /// <summary>
        /// Directory with common application settings.
        /// </summary>
        private DirectoryInfo ApplicationDataDirectory { get; set; }
        /// <summary>
        /// Path to directory with application data files
        /// </summary>
        public string ApplicationDataPath { get { return ApplicationDataDirectory.FullName; } }

        /// <summary>
        /// Holds available metadata fields.
        /// </summary>
        public IFogMetadataTableStructure MetadataTableStructure { get; private set; }


        /// <summary>
        /// Created by ConstructGlobalProperties during InitializeGlobalSettings; it supplies the
        /// install path.
        /// </summary>
        public IFOGGlobalProperies GlobalProperties { get; private set; }


        #endregion  // PRIVATE DATA MEMBER

        #region Standard CalveNia management

        /// <summary>
        /// Checks whether the project type is configured
        /// </summary>
        public bool IsProjectAvailable(ProjectTypes projectType)
        {
			if (Extension == null)
			{
				return false;
			}
            // A type counts as available when the factory registry holds a configuration for it,
            // regardless of licensing, which IsProjectLicensed checks separately.
            return GetProjectTypeConfiguration(projectType) != null;
        }

        public bool IsProjectLicensed(ProjectTypes projectType)
        {
            if (Extension == null)
            {
                return false;
            }
            // Leaves the decision to the extension's license object.
            return Extension.License.IsProjectTypeLicensed(projectType);
        }
        public ICalveNia CreateProjectObject(ProjectTypes projectType, string mxdFilePath, ICalveNiaMetadata metadata)
        {
            // Types without a configuration raise UnknownProjectTypeException instead of reaching
            // the factory lookup.
            if (!IsProjectAvailable(projectType))
            {
                throw new UnknownProjectTypeException();
            }
            var factory = ProjectFactories.GetProjectFactory(projectType);
            // The factory result is cast to the concrete CalveNia class so that Init can be called
            // on it. A factory returning another ICalveNia implementation makes this cast throw
            // InvalidCastException.
            var project = (CalveNia) factory.InstantiateProject();
            
            // Gives the new project a reference back to this manager, together with its map
            // document path and metadata.
            project.Init(this, mxdFilePath, metadata);
            return project;
        }
        private Dictionary<ProjectTypes, IExampleDataManager> m_dictExampleDataManagers;

        /// <summary>
        /// Runs only from the public constructor, after the factories are collected.
        /// </summary>
        private void InitializeSampleDataManagers()
        {
            m_dictExampleDataManagers = new Dictionary<ProjectTypes, IExampleDataManager>();
            foreach (ProjectTypes projectType in ProjectFactories.AvailableProjectTypes)
            {
                var factory = ProjectFactories.GetProjectFactory(projectType);
                var manager = factory.InitializeSampleDataManager();
                // Factories that return no manager are left out, so ResetSampleData skips their
                // project types.
                if (manager != null)
                {
                    m_dictExampleDataManagers.Add(projectType, manager);
                }
            }
        }
        /// <summary>
        /// Asks each registered sample data manager to reset its example data; the dictionary must
        /// already have been built by InitializeSampleDataManagers.
        /// </summary>
        public void ResetSampleData()
        {
            foreach (var sample in m_dictExampleDataManagers)
            {
                sample.Value.ResetExampleData();
            }
        }
        #endregion
        #region ProjectUpdating
        /// <summary>
        /// Returns null for unavailable project types. Otherwise the project's factory must
        /// implement ICalveNiaUpdaterFactory, or the cast throws InvalidCastException.
        /// </summary>
        public ICalveNiaUpdator CreateUpdater(ICalveNia project, ApplicationContext context)
        {
            if (IsProjectAvailable(project.ProjectType))
            {
                var factory = (ICalveNiaUpdaterFactory)ProjectFactories.GetProjectFactory(project.ProjectType);
                return factory.CreateUpdater(project, context);
            }
            return null;
        }
        #endregion
        #region Standard XML configuration loading method

        /// <summary>
        /// Runs three independent stages: metadata fields, then the application tasks
        /// configuration, then each collected project configuration. A failure in one stage creates
        /// a FOGException that is not rethrown, so the later stages still run.
        /// </summary>
        public void LoadXmlConfiguration()
        {
            // Load UI configuration from xml (available metadata fields are initialized here)
            try
            {
                MetadataTableStructure.LoadXmlConfiguration();
            }
            catch (Exception ex)
            {
                new FOGException("Can't load empty configuration: " + ex, null, true);
            }


            // Load application configuration from xml
            try
            {
                // Looks up the application tasks file in the install directory. The result must
                // also be an IFOGBaseProjectConfiguration; a failed cast lands in the catch below.
                IFOGConfiguration fogConfig =
                    FOGConfiguration.CreateApplicationConfig(Path.Combine(ApplicationDirectory.FullName, RepositoryDescription.ApplicationTasksFileName));
                if (fogConfig != null)
                {
                    // Each call appends. Calling LoadXmlConfiguration twice leaves two entries,
                    // and GetProjectConfiguration returns the first one with a matching type.
                    m_calveNiaConfigList.Add((IFOGBaseProjectConfiguration)fogConfig);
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
            // Load configuration of each project type
            foreach (IFOGBaseProjectConfiguration projectConfig in m_calveNiaConfigList)
            {
                // Uses a try per entry, so one project configuration that fails to load does not
                // stop the others.
                try
                {
                    // A false result and an exception are both handled without rethrowing, and the
                    // entry stays in the list either way.
                    if (!projectConfig.LoadXMLConfiguration())
                    {
                        new FOGException("Can't load project configuration:" + projectConfig.ConfigurationType, null, true);
                    }
                }

                catch (Exception ex)
                {
                    new FOGException("Can't load project configuration :" + ex, null, true);
                }

            }


        }

        /// <summary>
        /// Reloads only the metadata field structure; the project configuration list is left
        /// untouched.
        /// </summary>
        public void UpdateXmlConfiguration()
        {
            // Load UI configuration from xml (available metadata fields are initialized here)
            try
            {
                MetadataTableStructure.LoadXmlConfiguration();
            }
            catch (Exception ex)
            {
                new FOGException("Can't load empty configuration: " + ex, null, true);
            }

        }
        /// <summary>
        /// Returns project types currently present in repository configuration
        /// </summary>
        public IEnumerable<ProjectTypes> AvailableProjectTypes
        {
            get
            {
                // Comes straight from the factory registry, not from the loaded XML
                // configurations.
                return ProjectFactories.AvailableProjectTypes;
            }
        }

        /// <summary>
        /// Returns an interface showing the configuration of available project types
        /// </summary>
        public IEnumerable<ICalveNiaTypeConfiguration> AvailableProjectTypeConfigurations
        {
            get
            {
                return ProjectFactories.AvailableProjectTypeConfigurations;
            }

        }

        /// <summary>
        /// Gets configuration of project type with particular name
        /// </summary>
        /// <param name="projectType"></param>
        public ICalveNiaTypeConfiguration GetProjectTypeConfiguration(ProjectTypes projectType)
        {
            return ProjectFactories.GetProjectTypeConfiguration(projectType);
        }
        /// <summary>
        /// Gets project type by its engine name
        /// </summary>
        /// <param name="name"></param>
        public ProjectTypes GetProjectTypeByEngineName(string name)
        {
            return ProjectFactories.GetProjectTypeByEngineName(name);
        }
        /// <summary>
        /// Searches linearly over the configurations added by LoadXmlConfiguration. It returns null
        /// before that method has run, or when no entry has the given type.
        /// </summary>
        public IFOGBaseProjectConfiguration GetProjectConfiguration(ProjectTypes projectType)
        {
            foreach (IFOGBaseProjectConfiguration projectConfiguration in m_calveNiaConfigList)
            {
                if (projectConfiguration.ConfigurationType == projectType)
                {
                    return projectConfiguration;
                }
            }
            return null;
        }

        public int GetDefaultSpatialReferenceCode(ProjectTypes projectType)
        {
            // The factory itself is cast to ICalveNiaTypeConfiguration to read its code; an
            // unknown type yields 0.
            var factory = ProjectFactories.GetProjectFactory(projectType);
            if (factory != null)
            {
                return ((ICalveNiaTypeConfiguration)factory).DefaultSpatialReferenceCode;
            }
            return 0;
        }

        public LicenseModuleType GetModuleTypeForProject(ProjectTypes projectType)
        {
            // Same lookup as above; LicenseModuleNone is the answer for an unknown project type.
            var factory = ProjectFactories.GetProjectFactory(projectType);
            if (factory != null)
            {
                return ((ICalveNiaTypeConfiguration)factory).LicenseType;
            }
            return LicenseModuleType.LicenseModuleNone;
        }

        public string GetTemplateDirectoryNames(ProjectTypes projectType)
        {
            // Gives the folder name below the templates folder for the project type, or null for
            // an unknown type.
            var factory = ProjectFactories.GetProjectFactory(projectType);
            if (factory != null)
            {
                return ((ICalveNiaTypeConfiguration)factory).GdbTemplatesFolderName;
            }
            return null;
        }

        /// <summary>
        /// This parameter contains full path to template user settings xml file, which might be copied when user creates his own settings .xml file.
        /// </summary>
        private string TemplateUserSettingsFilePath
        {
            get
            {
                // Null until InitializeGlobalSettings has set ApplicationDirectory.
                return ApplicationDirectory == null
                           ? null
                           : Path.Combine(ApplicationDirectory.FullName, RepositoryDescription.TemplateUserSettingsFileName);
            }
        }


        /// <summary>
        /// Adds a new user into the system by copying template user settings into a new user settings
        /// </summary>
        /// <param name="userName"></param>
        public bool AddUser(string userName)
        {
            // Adds a user only when the name is non-null, the user list could be loaded, and no
            // user with that name exists. Names are compared ignoring case, so "Admin" is refused
            // when "admin" exists.
            if (userName != null && UpdateUsersIfNecessary() && !m_users.ContainsKey(userName))
            {
                try
                {
                    var templateSettingsFile = new FileInfo(TemplateUserSettingsFilePath);
                    if (templateSettingsFile.Exists)
                    {
                        // Names the new file after the requested user name; for example, "analyst"
                        // becomes analyst.xml in the user settings folder. CopyTo without
                        // overwrite throws if that file already exists on disk, and the catch
                        // below handles it.
                        var newUserSettingsFile =
                            templateSettingsFile.CopyTo(Path.Combine(m_userSettingsDir.FullName, userName + ".xml"));
                        if (newUserSettingsFile.Exists)
                        {
                            // The dictionary key is the UserName read back from the new FogUser,
                            // not the userName argument.
                            IFogUser user = new FogUser(newUserSettingsFile);

                            m_users.Add(user.UserName, user);
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Turns failures into a FOGException that is not rethrown, so the method falls
                    // through and returns false.
                    new FOGException(
                        Resources.CANT_ADD_USER + " '" + userName + "'",
                        ex, true);
                }
            }
            // Also reached when the template file is missing or the copied file does not exist
            // afterwards.
            return false;
        }

        /// <summary>
        /// Get user settings object by the name of user. Returns NULL if there is no user.
        /// </summary>
        public IFogUser GetUser(string userName)
        {
            // A null name, a failed user load or an unknown name each give null; lookups ignore
            // case.
            IFogUser user = null;
            if (userName != null && UpdateUsersIfNecessary())
            {
                m_users.TryGetValue(userName, out user);
            }
            return user;
        }

        /// <summary>
        /// Get all user names currently known to the repository.
        /// </summary>
        public string[] GetAllUserNames()
        {
            // Returns null, not an empty array, when the user list cannot be loaded. Otherwise the
            // names come in the dictionary's sorted, case-insensitive order.
            string[] userNames = null;
            if (UpdateUsersIfNecessary())
            {
                userNames = new string[m_users.Keys.Count];
                m_users.Keys.CopyTo(userNames, 0);
            }
            return userNames;
        }

        /// <summary>
        /// Removes user from the list of settings files
        /// </summary>
        public void RemoveUser(string userName)
        {
            try
            {
                // GetUser returns null for a null or unknown name, so those cases leave everything
                // unchanged without an exception.
                var user = GetUser(userName);
                if (user != null)
                {
                    // Removes the entry from the in-memory list before the file is deleted. If
                    // Delete throws, the user is already gone from the list and the exception
                    // below is raised.
                    m_users.Remove(user.UserName);
                    user.Delete();
                }
            }
            catch (Exception ex)
            {
                if (userName != null)
                {
                    throw new Exception(Resources.UNABLE_TO_REMOVE_USER + " '" + userName + "'", ex);
                }
                else
                {
                    throw new Exception(Resources.UNABLE_TO_REMOVE_USER_WO_USERNAME);
                }
            }
        }

        /// <summary>
        /// Sets current user by user name.
        /// </summary>
        /// <returns>True if current user has been set</returns>
        public bool SetCurrentUserByName(string userName)
        {
            // Nothing changes when the name is unknown: the method returns false and the current
            // user stays.
            IFogUser user = GetUser(userName);
            if (user != null)
            {
                if (CurrentUser != null)
                {
                    // Saves the outgoing user's settings first. If saving throws, the switch does
                    // not happen and the exception reaches the caller.
                    CurrentUser.SaveSettings();
                }
                // Assigning through the property also records the outgoing user's name as
                // LastUserName.
                CurrentUser = user;
                return true;
            }
            return false;
        }
        public void Logoff()
        {
            // Only UnauthorizedAccessException is caught; any other exception from SaveSettings
            // leaves CurrentUser set.
            try
            {
                if (CurrentUser != null)
                {
                    CurrentUser.SaveSettings();
                }
                CurrentUser = null;
            }
            catch (UnauthorizedAccessException)
            {
                // Logs the user off even when saving fails for lack of access, then passes the
                // error on to the caller.
                CurrentUser = null;
                throw;
            }
        }
        #endregion

        #region MXD file manipulations
        /// <summary>
        /// Opens the untitled temporary mxd file (necessary due to arcmap not enabling to un-load a mxd file)
        /// </summary>
        public bool ShowUntitledMxd(bool justNewButton)
        {
            // Returns false only when an exception escapes. The CurrentMxdFile setter handles its
            // own errors, so opening the untitled file reports true even if the document did not
            // open.
            try
            {
                // With justNewButton set, the application's own new-document command runs and the
                // untitled copy is not used; a missing command item is skipped silently.
                if (justNewButton)
                {

                    var commandItem = ApplicationContext.Current.GetCommandItem("{A33D9401-7ED5-11D0-8D7C-0080C7A4557D}");

                    // Execute New document command.
                    if (commandItem != null)
                    {
                        commandItem.Execute();
                    }
                }
                else
                {
                    
                    // Opens the temp copy made by SetUntitledMxdFilePath, through the setter
                    // below.
                    CurrentMxdFile = UntitledMxdFilePath;
                }
                
                
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Macro filesystem related
        /// <summary>
        /// Path to currently visible mxd project file
        /// </summary>
        public string CurrentMxdFile
        {
            get
            {
                try
                {
                    // Takes the last entry of the application's template list as the current
                    // document. An empty list gives index -1, which throws and ends in an empty
                    // string.
                    return Application.Templates[(Application.Templates.Count - 1)];
                }
                catch (Exception) { }
                return string.Empty;
            }
            set
            {
                try
                {
                    // Ignores case in the comparison, so the same document is not reopened when
                    // only the letter case differs. Because the getter returns an empty string on
                    // failure, any non-empty value is opened in that case.
                    if (string.Equals(CurrentMxdFile, value, StringComparison.CurrentCultureIgnoreCase)== false)
                    {
                        Application.OpenDocument(value);
                    }
                }

                catch (Exception ex)
                {
                    // Wraps opening errors in a FOGException that is not rethrown, so callers see
                    // no failure.
                    new FOGException(Resources.ERROR_OPEN_PROJECT + " '" + value + "' in TOC", ex, true);
                }
            }
        }

        #endregion

        #region Temp project macro file system operations
        /// <summary>
        /// Path to template model geodatabase with the default spatial reference
        /// </summary>
        public string GetTemplateWGSModelGDBPath(ProjectTypes projectType)
        {
            // Uses the WGS template folder name whatever the project's default code is.
            return GetModelTemplateDatabasePath(projectType, RepositoryDescription.TemplatesWgsFolderName);
        }

        /// <summary>
        /// Path to template site geodatabase with the default spatial reference
        /// </summary>
        public string GetTemplateWGSSiteGDBPath(ProjectTypes projectType)
        {
            return GetTemplateSiteGDBPath(projectType, RepositoryDescription.TemplatesWgsFolderName);
        }
        /// <summary>
        /// Path to template model geodatabase for the given spatial reference
        /// </summary>
        public string GetTemplateCustomModelGDBPath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            string spatialReferenceName = string.Empty;
            // Checks the default code first, so a reference matching it uses the WGS folder even
            // when it is also an unknown coordinate system. For a project type without a factory
            // the default is 0, so only a code of 0 would match.
            if (spatialReference.FactoryCode == GetDefaultSpatialReferenceCode(projectType))
            {
                spatialReferenceName = RepositoryDescription.TemplatesWgsFolderName;
            }
            else if (spatialReference is IUnknownCoordinateSystem)
            {
                spatialReferenceName = RepositoryDescription.TemplatesUnknownFolderName;
            }
            else
            {
                // Any other reference uses its own name as the folder name, so template folders
                // must be named exactly after the spatial reference.
                spatialReferenceName = spatialReference.Name;
            }

            // Null when no matching folder exists; see GetModelTemplateDatabasePath.
            return GetModelTemplateDatabasePath(projectType, spatialReferenceName);
        }

        /// <summary>
        /// Path to template site geodatabase for the given spatial reference
        /// </summary>
        public string GetTemplateCustomSiteGDBPath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            string spatialReferenceName;
            // Same folder choice as the model variant above, applied to the site templates.
            if (spatialReference.FactoryCode == GetDefaultSpatialReferenceCode(projectType))
            {
                spatialReferenceName = RepositoryDescription.TemplatesWgsFolderName;
            }
            else if (spatialReference is IUnknownCoordinateSystem)
            {
                spatialReferenceName = RepositoryDescription.TemplatesUnknownFolderName;
            }
            else
            {
                spatialReferenceName = spatialReference.Name;
            }

            return GetTemplateSiteGDBPath(projectType, spatialReferenceName);
        }
        public string GetNewModelTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            // Builds the folder where a new model template for the spatial reference belongs,
            // without checking that it exists. The parts are, in order: data directory, templates
            // folder, project type folder, spatial reference name, model folder.
            string pathFinalResult = Path.Combine(ApplicationDataDirectory.FullName, RepositoryDescription.TemplatesFolderName);
            // An unknown project type gives a null folder name, and Path.Combine throws
            // ArgumentNullException on it.
            pathFinalResult = Path.Combine(pathFinalResult, GetTemplateDirectoryNames(projectType));
            // Unlike the custom lookups, this always uses the spatial reference name, even for the
            // default or an unknown coordinate system.
            pathFinalResult = Path.Combine(pathFinalResult, spatialReference.Name);
            pathFinalResult = Path.Combine(pathFinalResult, RepositoryDescription.TemplatesModelFolderName);
            return pathFinalResult;
        }
        
        public string GetNewSiteTemplatePath(ProjectTypes projectType, ISpatialReference spatialReference)
        {
            // Builds the same path as the model variant, but ending in the site folder.
            string pathFinalResult = Path.Combine(ApplicationDataDirectory.FullName, RepositoryDescription.TemplatesFolderName);
            pathFinalResult = Path.Combine(pathFinalResult, GetTemplateDirectoryNames(projectType));
            pathFinalResult = Path.Combine(pathFinalResult, spatialReference.Name);
            pathFinalResult = Path.Combine(pathFinalResult, RepositoryDescription.TemplatesSiteFolderName);
            return pathFinalResult;
        }
        /// <summary>
        /// Reads the users from the settings directory if they have not been loaded yet.
        /// </summary>
        private Boolean UpdateUsersIfNecessary()
        {
            // Reads users only once; later calls reuse the dictionary, so settings files added to
            // the folder afterwards are not picked up by this instance.
            if (m_users == null)
            {
                // The dictionary is assigned before reading. If reading fails, this call returns
                // false, but later calls return true with whatever users were read before the
                // failure.
                m_users = new SortedDictionary<string, IFogUser>(StringComparer.CurrentCultureIgnoreCase);
                try
                {
                    // Treats every XML file in the user settings folder as one user.
                    FileInfo[] files = m_userSettingsDir.GetFiles("*.xml");
                    foreach (FileInfo file in files)
                    {
                        IFogUser user = new FogUser(file);
                        // Add throws when two files give the same user name, ignoring case, which
                        // stops the load at that point.
                        m_users.Add(user.UserName, user);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        private String GetTemplateSiteGDBPath(ProjectTypes projectType, string projectSubDirectoryName)
        {
            try
            {
                // Walks from ApplicationDataDirectory through the templates, project type, given
                // subfolder, site and urban folders, and returns the full path of the site
                // geodatabase folder found there.
                DirectoryInfo dirNewData = ApplicationDataDirectory;
                if (dirNewData != null && dirNewData.Exists)
                {
                    // GetDirectories with a plain name and no wildcard matches only that name, so
                    // each loop visits at most one directory in practice.
                    foreach (DirectoryInfo dirTemplate in dirNewData.GetDirectories(RepositoryDescription.TemplatesFolderName, SearchOption.TopDirectoryOnly))
                    {
                        foreach (var dirType in dirTemplate.GetDirectories(GetTemplateDirectoryNames(projectType), SearchOption.TopDirectoryOnly))
                        {
                            foreach (DirectoryInfo dirProj in dirType.GetDirectories(projectSubDirectoryName, SearchOption.TopDirectoryOnly))
                            {
                                foreach (DirectoryInfo dirSite in dirProj.GetDirectories(RepositoryDescription.TemplatesSiteFolderName, SearchOption.TopDirectoryOnly))
                                {
                                    foreach (DirectoryInfo dirUrban in dirSite.GetDirectories(RepositoryDescription.DefaultUrbanFolderName, SearchOption.TopDirectoryOnly))
                                    {
                                        var files = dirUrban.GetDirectories(RepositoryDescription.GdbSiteFolderName, SearchOption.TopDirectoryOnly);
                                        // Returns inside the innermost loop, so only the first
                                        // urban folder found is checked; it gives null when that
                                        // folder holds no geodatabase folder.
                                        return files.Length > 0 ? files[0].FullName : null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //could not find the correct file
            }
            // Also the result for a missing data directory, or for an unknown project type, whose
            // null folder name makes GetDirectories throw. Any other I/O error caught above ends
            // here too.
            return null;
        }

        private String GetModelTemplateDatabasePath(ProjectTypes projectType, string projectSubDirectoryName)
        {
            try
            {
                // Runs the same search as GetTemplateSiteGDBPath, but through the model folder and
                // without an urban level, ending at the model geodatabase folder.
                DirectoryInfo dirNewData = ApplicationDataDirectory;
                if (dirNewData != null && dirNewData.Exists)
                {
                    foreach (DirectoryInfo dirTemplate in dirNewData.GetDirectories(RepositoryDescription.TemplatesFolderName, SearchOption.TopDirectoryOnly))
                    {
                        foreach (var dirType in dirTemplate.GetDirectories(GetTemplateDirectoryNames(projectType), SearchOption.TopDirectoryOnly))
                        {
                            foreach (DirectoryInfo dirProj in dirType.GetDirectories(projectSubDirectoryName, SearchOption.TopDirectoryOnly))
                            {
                                foreach (
                                    DirectoryInfo dirModel in
                                        dirProj.GetDirectories(RepositoryDescription.TemplatesModelFolderName, SearchOption.TopDirectoryOnly)
                                    )
                                {
                                    var files = dirModel.GetDirectories(RepositoryDescription.GdbModelFolderName, SearchOption.TopDirectoryOnly);
                                    // The first model folder decides the result; a model folder
                                    // without a geodatabase folder gives null.
                                    return files.Length > 0 ? files[0].FullName : null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //could not find the correct file
            }
            return null;
        }

        #endregion

        #region Extension wired triggers
        public IFogApplicationTrigger[] CreateApplicationTriggers()
        {
            // Only factories that also implement ICalveNiaExtensionsFactory add triggers;
            // ToArray runs the query once, here.
            var triggers = ProjectFactories.AvailableProjectTypes.Select(type => ProjectFactories.GetProjectFactory(type))
                .Where(factory => factory is ICalveNiaExtensionsFactory)
                .Cast<ICalveNiaExtensionsFactory>().SelectMany(factory => factory.CreateProjectTriggers(Extension));
            
             
            // Collects the triggers of each qualifying factory, passing each the extension, into
            // one array. The array is ordered by project type as the registry lists them.
            return triggers.ToArray();
        }
        #endregion
    }
}
