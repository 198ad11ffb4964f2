/*
 * Plugin method provider that builds a list of object groups for a project using the given group
 * factory.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IObjectGroupProvider : IPluginMethodProvider
    {
        List<IFogObjectGroup> GetListObjectGroups(ICalveNia project, IFogObjectGroupFactory objectGroupFactory);
    }
}
