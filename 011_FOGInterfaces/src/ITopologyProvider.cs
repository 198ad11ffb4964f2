using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ITopologyProvider : IPluginMethodProvider
    {
        /// <summary>
        /// Topology rules that this plugin provides.
        /// </summary>
        List<IFogTopologyRule> GetTopologyRules();
    }
}
