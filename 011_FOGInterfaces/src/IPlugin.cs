/*
 * A loaded plugin: its factory, its method providers, and lookup of one provider either by method
 * type value or by provider interface type.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IPlugin
	{
    IPluginFactory PluginFactory { get; }

    List<IPluginMethodProvider> PluginMethods { get;}
		
    IPluginMethodProvider GetPluginMethodProviderByType(PluginMethodType pluginMethodType);

    IPluginMethodProvider GetPluginMethodProviderByType<T>() where T : IPluginMethodProvider;
  }
}
