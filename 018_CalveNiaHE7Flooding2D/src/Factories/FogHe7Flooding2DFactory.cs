/*
 * Exported through MEF as an IPluginFactory, this class creates the He7Flooding2D plugin for a
 * structure. InstantiatePlugin first points the shared Fog2DStructureContext at the structure and
 * sets up its workspace and process window, then builds the plugin and copies its method list.
 * DisposeFogStructure clears the structure again.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Factories
{
    [Export(typeof(IPluginFactory))]
    public class FogHe7Flooding2DFactory : IPluginFactory
    {
        #region Constants
        
        private const string FACTORY_NAME = "He7Flooding2D";

        #endregion

        #region Implementation of IPluginFactory

        /// <summary>
        /// This is implemented explicitly, so the name is reachable only through the IPluginFactory
        /// interface.
        /// </summary>
        string IPluginFactory.PluginName
        {
            get { return FACTORY_NAME; }
        }

        /// <summary>
        /// Stays null until InstantiatePlugin has run.
        /// </summary>
        public List<IPluginMethodProvider> PluginMethods { get; private set; }

        public IPlugin InstantiatePlugin(IFogStructure structure)
        {
            InitStructureContext(structure);
            IPlugin fogPlugin = new FogHe7Flooding2DPlugin {PluginFactory = this};
            PluginMethods = fogPlugin.PluginMethods;
            return fogPlugin;
        }

        public void DisposeFogStructure()
        {
            Fog2DStructureContext.Instance.Structure = null;
        }
        #endregion

        private static void InitStructureContext(IFogStructure structure)
        {
            Fog2DStructureContext.Instance.Structure = structure;
            Fog2DStructureContext.Instance.InitWorkspace2D();
        }
    }
}
