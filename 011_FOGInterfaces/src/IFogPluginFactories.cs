using System;
using System.Collections.Generic;
using System.IO;

namespace FOG.Interfaces
{
    /// <summary>
    /// Finds plugin factories and gathers from them what the plugins add: parameter sets, imports,
    /// groups, validations, topology and area types.
    /// </summary>
    public interface IFogPluginFactories
    {
        List<IPluginFactory> ListFactories { get; }

        /// <summary>
        /// Collects all available plugin factories.
        /// </summary>
        void CollectAvailablePluginFactories();

        /// <summary>
        /// Adds only the passed list of plugin factories instead of collecting all.
        /// This function does not have to be called always. It is enough to be called if want to control which plugins are loaded.
        /// </summary>
        void AddPluginFactories(IEnumerable<IPluginFactory> factories);

        /// <summary>
        /// Instantiates plugins if has not been done so.
        /// </summary>
        void InstantiatePlugins(IFogStructure structure);
        
        /// <summary>
        /// Inserts each plugin's default data.
        /// </summary>
        void ExecuteInsertDefaultData();

        /// <summary>
        /// The parameter sets returned are made as children of the given parent list.
        /// </summary>
        List<IFogParameterSet> GetListPluginParameterSets(IFogParameterSets targetParentParametersetList);

        List<IImportProvider> GetListPluginImports();
        /// <summary>
        /// Plugin groups are created against the given structure and group factory.
        /// </summary>
        List<IFogObjectGroup> GetListObjectGroups(IFogStructure structure, IFogObjectGroupFactory groupFactory);
        /// <summary>
        /// Each entry pairs a key with an array of strings.
        /// </summary>
        List<KeyValuePair<string, string[]>> GetIdentifiableLayerCases();
        List<KeyValuePair<string, List<IFogValidationDefinition>>> GetValidationInfos();
        IFogGroupObjectControl GetObjectControl(string groupName);
        List<IHe7ManholeSpecificFieldsProvider> GetAdditionalFieldsForHe7Manhole();
        List<IFogTopologyRule> GetTopologyRules();
        /// <summary>
        /// Each entry pairs a key with its list of runoff area types.
        /// </summary>
        List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>> GetAreaTypes();

        /// <summary>
        /// Names of the plugin subfolders within the given directory.
        /// </summary>
        List<string> GetPluginSubdirectoryNames(DirectoryInfo destinationDirectory);

        /// <summary>
        /// Extra native importer and exporter types that plugins add.
        /// </summary>
        IList<Type> GetAdditionalNativeImporterTypes();
        IList<Type> GetAdditionalNativeExporterTypes();
    }
}
