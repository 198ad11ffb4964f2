/*
 * Names a plugin, lists its method providers, instantiates the plugin for a FOG structure, and has
 * a call to dispose that structure.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IPluginFactory
	{
		string PluginName { get; }

		List<IPluginMethodProvider> PluginMethods { get; }

		IPlugin InstantiatePlugin(IFogStructure structure);

		void DisposeFogStructure();
	}
}
