using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Abstract class to manage a set of logically connected parameters. This particular instance also supports extension (plugin) capabilities.
    /// </summary>
    /// <remarks>
    /// This class coordinates loading operations for all related parameter sets.
    /// </remarks>
    public abstract class FogStandardParameterSets : FogParameterSets
    {
        /// <summary>
        /// Initializes the specified structure.
        /// </summary>
        /// <param name="structure">The structure.</param>
        public override void Initialize(IFogStructure structure)
        {
            // Must be set before AddPluginParameterSets, which reads the extension's configuration
            // manager from it.
            Structure = structure;

            // Plugin sets are added before the loop below so they are initialized along with the
            // built-in sets.
            AddPluginParameterSets();

            // pass initialize command to container
            foreach (var set in this)
            {
                set.Initialize(structure);
            }
        }

        private void AddPluginParameterSets()
        {
            // Without a structure, or when the configuration manager offers no plugin factories,
            // only the built-in sets are used.
            if (Structure != null && Structure.Extension.ConfigurationManager is IFogPluginFactoriesProvider)
            {
                List<IFogParameterSet> pluginSets = ((IFogPluginFactoriesProvider) Structure.Extension.ConfigurationManager).PluginFactories.GetListPluginParameterSets(this);

                foreach (var pluginSet in pluginSets)
                {
                    Add(pluginSet);
                }
            }
        }
    }
}
