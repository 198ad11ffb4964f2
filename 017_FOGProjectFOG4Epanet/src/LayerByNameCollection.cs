/*
 * Dictionary of IFogResultLayerInfo values keyed by string, adding no members.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Default string comparer applies, so key lookups are case-sensitive.
    /// </summary>
    internal class LayerByNameCollection : Dictionary<string, IFogResultLayerInfo>
    {

    }
}
