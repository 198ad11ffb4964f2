using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ITopologyProvider : IPluginMethodProvider
    {
        /// <summary>
        /// Topology groups and rules that this plugin provides.
        /// </summary>
        List<IFogTopologyGroup> GetTopologyGroups();

        List<IFogTopologyRule> GetTopologyRules();
    }
}
