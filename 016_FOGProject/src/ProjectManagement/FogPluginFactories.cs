using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    /// <summary>
    /// Loads the plugins from file system and manages them
    /// </summary>
    public class FogPluginFactories : IFogPluginFactories
    {
        /// <summary>
        /// Plugins created for the structure, at most one per factory name. The list is never
        /// cleared, so it keeps plugins from earlier InstantiatePlugins calls.
        /// </summary>
        private readonly List<IPlugin> m_plugins;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public FogPluginFactories()
        {
            m_plugins = new List<IPlugin>();
        }

        /// <summary>
        /// The list of available plugin factories
        /// </summary>
        public List<IPluginFactory> ListFactories { get; private set; }

        /// <summary>
        /// Collects references to all dlls representing plugins that are known by FOG
        /// </summary>
        public void CollectAvailablePluginFactories()
        {
            // Replaces any earlier factory list, including one set through AddPluginFactories.
            var plugins = CollectPluginFactories();
            ListFactories = plugins.ToList();
        }

        public void AddPluginFactories(IEnumerable<IPluginFactory> factories)
        {
            // Sets the factory list directly instead of scanning the folder. The sequence is
            // copied, so later changes to the argument do not affect ListFactories.
            ListFactories = factories.ToList();
        }
        
        private IEnumerable<IPluginFactory> CollectPluginFactories()
        {
            // Plugins are looked for next to the assembly that holds this class, not in the
            // current working directory.
            string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(directoryName))
            {
                // A null directory name becomes an empty path, which goes on to the existence
                // check below.
                directoryName = string.Empty;
            }
            
            string startupPath = directoryName;
            if (!FileSystemContext.Default.DirectoryExists(startupPath))
            {
                // A missing folder yields an empty factory list rather than an error.
                return Enumerable.Empty<IPluginFactory>();
            }
            
            var loader = new FogAbstractPluginLoaderFromDirectory<IPluginFactory>
            {
                DirectoryPath = startupPath,
                AssemblyFileNameFilter = "*Plugin.dll"
            };
            return loader.Load();
        }

        /// <summary>
        /// Instantiates al available plugins for a given FOG structure
        /// </summary>
        /// <param name="structure">The FOG structure</param>
        public void InstantiatePlugins(IFogStructure structure)
        {
            // for all plugins, check wether they are supported by the IG license
            // add them if not yet available
            foreach (var factory in ListFactories)
            {
                bool canUsePlugin = true;
                // Only the factory whose name is exactly "He7Flooding2D" (ordinal, case-sensitive)
                // is gated; it may be instantiated only when the project type is Ig2DProject.
                // Every other factory is always allowed.
                if (factory.PluginName.Equals("He7Flooding2D"))
                {
                    var hasIg2DLicenseExtension = structure.Project.ProjectType == ProjectTypes.Ig2DProject;
                    canUsePlugin = hasIg2DLicenseExtension;
                }
                
                // A null result, whether from a refused license or from the factory itself, is
                // skipped and never stored.
                var newInstance = InstantiatePlugin(structure, factory, canUsePlugin);
                if (newInstance != null)
                {
                    // Plugins are keyed by factory name, so a second call, or a second factory
                    // with the same name, never adds another instance; the first one kept wins and
                    // later instances of that name are dropped without being stored.
                    var instanceAlreadyExists = m_plugins.Any(p => p.PluginFactory.PluginName.Equals(newInstance.PluginFactory.PluginName));
                    if (!instanceAlreadyExists)
                    {
                        m_plugins.Add(newInstance);
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates a given plugin
        /// </summary>
        /// <param name="structure">The FOG structure</param>
        /// <param name="factory">The plugin factory to instantiate a plugin with</param>
        /// <param name="isLicenseOk">Flag, whether the license is OK to be used</param>
        public static IPlugin InstantiatePlugin(IFogStructure structure, IPluginFactory factory, bool isLicenseOk)
        {
            // check license
            if (!isLicenseOk)
            {
                // A refused license gives null rather than an exception; callers must treat null
                // as "plugin not available".
                return null;
            }
            
            // license is OK, instantiate plugin and return it
            return factory.InstantiatePlugin(structure);
        }
        
        /// <summary>
        /// Executes the insertion of default data by all types of plugins, that provide a IDefaultDataCreator method
        /// </summary>
        public void ExecuteInsertDefaultData()
        {
            // Each plugin that provides a default data creator inserts its default data once per
            // call, in the order the plugins were added.
            foreach (var plugin in m_plugins)
            {
                if (plugin == null)
                {
                    continue;
                }
                
                var defaultDataCreator = plugin.GetPluginMethodProviderByType(PluginMethodType.CreateDefaultData);
                if (defaultDataCreator != null && defaultDataCreator is IDefaultDataCreator)
                {
                    (defaultDataCreator as IDefaultDataCreator).InsertDefaultData();
                }
            }
        }

        /// <summary>
        /// Gets all IFogParameterSets that are provided by all IParameterSetsProvider methods of the plugins
        /// </summary>
        /// <param name="targetParentParametersetList"></param>
        /// <returns>List of all IFogParameterSets provided by the plugins</returns>
        public List<IFogParameterSet> GetListPluginParameterSets(IFogParameterSets targetParentParametersetList)
        {
            List<IFogParameterSet> outList = new List<IFogParameterSet>();

            foreach (var plugin in m_plugins)
            {
                if (plugin == null)
                {
                    continue;
                }
                
                var parameterSetsProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetDefaultParameterSets);
                if (parameterSetsProvider != null && parameterSetsProvider is IParameterSetsProvider)
                {
                    var defaultParameterSets = ((IParameterSetsProvider)parameterSetsProvider).GetListFogParameterSets(targetParentParametersetList);
                    outList.AddRange(defaultParameterSets);
                }
            }

            return outList;
        }
        
        /// <summary>
        /// Gets all IImportProvider providers from all plugins and adds them to the list of import providers
        /// </summary>
        /// <returns>List of IImportProviders provided by all plugins</returns>
        public List<IImportProvider> GetListPluginImports()
        {
            var importProviders = new List<IImportProvider>();

            // This loop has no null check, unlike the ones above, so it relies on m_plugins
            // holding no null entries. Only non-null instances are ever added in
            // InstantiatePlugins.
            foreach (var plugin in m_plugins)
            {
                var pluginImportProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetPluginImporters);
                if (pluginImportProvider != null && pluginImportProvider is IImportProvider)
                {
                    // The provider object itself is returned, not a list it produces, so each
                    // plugin adds at most one importer provider.
                    importProviders.Add((IImportProvider)pluginImportProvider);
                }
            }
            
            return importProviders;
        }

        /// <summary>
        /// List of IFogObjectGroup objects provided by plugins
        /// </summary>
        /// <param name="structure">The database context</param>
        /// <param name="groupFactory">The group factory</param>
        /// <returns></returns>
        public List<IFogObjectGroup> GetListObjectGroups(IFogStructure structure, IFogObjectGroupFactory groupFactory)
        {
            var pluginObjectGroups = new List<IFogObjectGroup>();

			foreach (var plugin in m_plugins)
			{
                if (plugin == null)
                {
                    continue;
                }
                
			    var pluginObjectGroupProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetPluginObjectGroupCollections);
				if (pluginObjectGroupProvider != null && pluginObjectGroupProvider is IObjectGroupProvider)
				{
				    // Groups are built from the structure's project, so structure must have a
				    // project set.
				    var listObjectgroups = ((IObjectGroupProvider)pluginObjectGroupProvider).GetListObjectGroups(structure.Project, groupFactory);
					pluginObjectGroups.AddRange(listObjectgroups);
				}
			}

			return pluginObjectGroups;
        }

        /// <summary>
        /// Collects layer name cases from every plugin that provides them. Entries are appended in
        /// plugin order and are not merged by key.
        /// </summary>
        public List<KeyValuePair<string, string[]>> GetIdentifiableLayerCases()
        {
            var identifiableLayerCases = new List<KeyValuePair<string, string[]>>();

            foreach (var plugin in m_plugins)
            {
                if (plugin == null)
                {
                    continue;
                }
                
                var identifyLayerProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetLayerNameIdentifiers);
                if (identifyLayerProvider != null && identifyLayerProvider is IIdentifiableLayerCasesProvider)
                {
                    var sublist = ((IIdentifiableLayerCasesProvider)identifyLayerProvider).GetIdentifiableLayerCases();
                    identifiableLayerCases.AddRange(sublist);
                }
            }

            return identifiableLayerCases;
        }
        
        /// <summary>
        /// Collects validation definitions per layer from all plugins. The same key may appear more
        /// than once when several plugins cover it.
        /// </summary>
        public List<KeyValuePair<string, List<IFogValidationDefinition>>> GetValidationInfos()
		{
			var allValidationInfos = new List<KeyValuePair<string, List<IFogValidationDefinition>>>();

			foreach (var plugin in m_plugins)
			{
                if (plugin == null)
                {
                    continue;
                }
			    
				var identifyLayerProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetValidationInfos);
				// An "is" test is also false for null, so no separate null check is needed here.
				if (identifyLayerProvider is IValidationInfoProvider)
				{
					var validationInfos = (identifyLayerProvider as IValidationInfoProvider).GetValidationInfos();
					allValidationInfos.AddRange(validationInfos);
				}
			}

			return allValidationInfos;
		}

        /// <summary>
        /// Gets an IFogGroupObjectControl instance for a given group name
        /// </summary>
        /// <param name="groupName">The group name to get an IFogGroupObjectControl instance for</param>
        /// <returns>An IFogGroupObjectControl instance for the given group name, or null if no object control found for this group</returns>
        public IFogGroupObjectControl GetObjectControl(string groupName)
        {
            // Plugins are asked in the order they were added; the first non-null control for the
            // group name is returned, and later plugins are not asked.
            foreach (var plugin in m_plugins)
            {
                if (plugin == null)
                {
                    continue;
                }
                
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetObjectControl);
                if (pluginMethodProvider is IGroupObjectControlProvider)
                {
                    var objectControl = (pluginMethodProvider as IGroupObjectControlProvider).GetObjectControl(groupName);
                    if (objectControl != null)
                    {
                        return objectControl;
                    }
                }
            }

            // Null when no plugin supplies a control for the group name, including when no plugins
            // are loaded.
            return null;
        }

        /// <summary>
        /// Gets all IHe7ManholeSpecificFieldsProvider implementations provided by all plugins
        /// </summary>
        /// <returns>List of IHe7ManholeSpecificFieldsProvider</returns>
        public List<IHe7ManholeSpecificFieldsProvider> GetAdditionalFieldsForHe7Manhole()
        {
            var fieldsProviders = new List<IHe7ManholeSpecificFieldsProvider>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetHe7SpecificAdditionalFields);
                if (pluginMethodProvider != null && pluginMethodProvider is IHe7ManholeSpecificFieldsProvider)
                {
                    // As with importers, the provider object itself is collected, at most one per
                    // plugin.
                    fieldsProviders.Add((pluginMethodProvider as IHe7ManholeSpecificFieldsProvider));
                }
            }
            return fieldsProviders;
        }

        /// <summary>
        /// Gets all topology rules implementing IFogTopologyRule to format properties in tables within FOG GUI
        /// </summary>
        /// <returns>List of IFogTopologyRule</returns>
        public List<IFogTopologyRule> GetTopologyRules()
        {
            var topologyRules = new List<IFogTopologyRule>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetTopologyRules);
                if (pluginMethodProvider is ITopologyProvider)
                {
                    var rules = (pluginMethodProvider as ITopologyProvider).GetTopologyRules();
                    topologyRules.AddRange(rules);
                }
            }
            return topologyRules;
        }

        /// <summary>
        /// Get area types providers
        /// </summary>
        /// <returns>List of tuples, where the first item is the name of the layer to check and the second item are the types to filter</returns>
        public List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>> GetAreaTypes()
        {
            var collectAreaTypes = new List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetNameFilterElements);
                if (pluginMethodProvider is IAreaTypeProvider)
                {
                    var collectedTypes = (pluginMethodProvider as IAreaTypeProvider).GetAreaTypes();
                    // Duplicate layer names from different plugins are kept as separate entries;
                    // nothing is merged or checked here.
                    collectAreaTypes.AddRange(collectedTypes);
                }
            }

            return collectAreaTypes;
        }

        /// <summary>
        /// Gets all plugin subdirectory names to be copied into new calvenia folders
        /// </summary>
        /// <param name="destinationDirectory">The destination directory to create the plugin contents into</param>
        /// <returns>List of string values containing all the control plugin subdir names</returns>
        public List<string> GetPluginSubdirectoryNames(System.IO.DirectoryInfo destinationDirectory)
        {
            var pluginSubdirs = new List<string>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.CreatePluginFolderContent);
                if (pluginMethodProvider is IPluginContentProvider)
                {
                    var pluginNames = (pluginMethodProvider as IPluginContentProvider).GetPluginSubdirectoryNames();
                    // Duplicate subdirectory names from different plugins are kept.
                    pluginSubdirs.AddRange(pluginNames);
                }
            }
            return pluginSubdirs;
        }

        /// <summary>
        /// Collects the element names from every plugin that supplies demo-limit checks. Duplicates
        /// are not removed.
        /// </summary>
        public List<string> GetPluginElementsToCheckForDemoLimit()
        {
            var elementsToCheck = new List<string>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetPluginElementsForDemoLimit);
                if (pluginMethodProvider is IPluginElementNamesToCheckForDemoLimitProvider)
                {
                    var fieldNames = (pluginMethodProvider as IPluginElementNamesToCheckForDemoLimitProvider).GetElementsToCheck();
                    elementsToCheck.AddRange(fieldNames);
                }
            }

            return elementsToCheck;
        }

        /// <summary>
        /// Collects connection line types from every plugin as string triples, in plugin order.
        /// </summary>
        public List<Tuple<string, string, string>> GetConnectionLineTypes()
        {
            var connectionLineTypes = new List<Tuple<string, string, string>>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetPluginConnectionLineTypes);
                if (pluginMethodProvider is IPluginConnectionLineTypeProvider)
                {
                    var lineTypes = (pluginMethodProvider as IPluginConnectionLineTypeProvider).GetConnectionLineTypes();
                    connectionLineTypes.AddRange(lineTypes);
                }
            }

            return connectionLineTypes;
        }

        /// <summary>
        /// Collects manhole group associations from every plugin, in plugin order.
        /// </summary>
        public IList<Tuple<string, string, fogGroupAssociationType>> GetAssociationsToManholeGroup()
        {
            var manholeGroupAssociations = new List<Tuple<string, string, fogGroupAssociationType>>();
            foreach (var plugin in m_plugins)
            {
                var pluginMethodProvider = plugin.GetPluginMethodProviderByType(PluginMethodType.GetPluginManholeGroupAssociations);
                if (pluginMethodProvider is IPluginManholeAssociationsProvider)
                {
                    var associations = (pluginMethodProvider as IPluginManholeAssociationsProvider).GetManholeGroupAssciations();
                    manholeGroupAssociations.AddRange(associations);
                }
            }

            return manholeGroupAssociations;
        }

        public IList<Type> GetAdditionalNativeImporterTypes()
        {
            // Plugins without an importers provider are skipped, and Distinct removes a type that
            // several plugins report, so each type is returned only once.
            return m_plugins
                .Select(p => p.GetPluginMethodProviderByType<IPluginImportersProvider>())
                .Where(provider => !ReferenceEquals(provider, null))
                .SelectMany(provider => ((IPluginImportersProvider)provider).GetImporterTypes())
                .Distinct()
                .ToList();
        }

        public IList<Type> GetAdditionalNativeExporterTypes()
        {
            // Works the same way as the importer lookup: plugins without an exporters provider are
            // skipped and each type appears only once.
            return m_plugins
                .Select(p => p.GetPluginMethodProviderByType<IPluginExportersProvider>())
                .Where(provider => !ReferenceEquals(provider, null))
                .SelectMany(provider => ((IPluginExportersProvider)provider).GetExporterTypes())
                .Distinct()
                .ToList();
        }
    }
}
