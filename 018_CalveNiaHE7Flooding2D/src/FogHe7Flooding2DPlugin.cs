/*
 * Registers a fixed set of method providers when the plugin is built and lets callers fetch one
 * either by its PluginMethodType or by its provider type. Both lookups scan the list in order and
 * return the first match, or null if nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.AreaConstruction;
using CalveNia.HE7Flooding2D.ConnectionLines;
using CalveNia.HE7Flooding2D.Export;
using CalveNia.HE7Flooding2D.Import;
using CalveNia.HE7Flooding2D.Objects;
using CalveNia.HE7Flooding2D.Objects.Manhole;
using CalveNia.HE7Flooding2D.Project;
using CalveNia.HE7Flooding2D.Parameters;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Topology;
using CalveNia.HE7Flooding2D.Validation;

namespace CalveNia.HE7Flooding2D
{
	public class FogHe7Flooding2DPlugin : IPlugin
	{
		public List<IPluginMethodProvider> PluginMethods { get; private set; }
		public IPluginFactory PluginFactory { get; set; }

		public FogHe7Flooding2DPlugin()
		{
			// List order matters: a provider placed earlier wins over any later one with the same
			// MethodType or assignable type.
			PluginMethods = new List<IPluginMethodProvider>
			{
				new DefaultData2DCreator(),
				new ParameterSetsProvider(),
				new GeneralWizardImportProvider(),
				new ObjectGroupProvider(),
				new IdentifiableLayerCasesProvider(),
				new ValidationInfoProvider(),
				new GroupObjectControlProvider(),
				new ManholeSpecificFieldsProvider(),
				new TopologyProvider(),
				new AreaTypeProvider(),
				new PluginContentProvider(),
				new NativeExportersProvider(),
				new NativeImportersProvider(),
				new ConnectionLineTypeProvider(),
				new He7Plugin2DManholeAssociationsProvider(),
				new PluginElementsToCheckForDemoLimitationProvider(),
			};
		}

		public IPluginMethodProvider GetPluginMethodProviderByType(PluginMethodType pluginMethodType)
		{
			return PluginMethods.FirstOrDefault(m => m.MethodType == pluginMethodType);
		}

		public IPluginMethodProvider GetPluginMethodProviderByType<T>()
			where T : IPluginMethodProvider
		{
			// The interface itself is rejected because every entry satisfies `m is
			// IPluginMethodProvider`, so the lookup would just return the first provider.
			if (typeof(T) == typeof(IPluginMethodProvider))
			{
				throw new System.InvalidOperationException("Plugin type can't be equal to IPluginMethodProvider but inherit it");
			}

			// Matches subclasses too, so T can be a base provider type.
			return PluginMethods.FirstOrDefault(m => m is T);
		}
	}
}
