/*
 * Plug-in provider returning runoff source area types as a list of string-keyed groups, which
 * allows repeated keys.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IAreaTypeProvider : IPluginMethodProvider
    {
        List<KeyValuePair<string, List<IFogRunoffSourceAreaType>>> GetAreaTypes();
    }
}
