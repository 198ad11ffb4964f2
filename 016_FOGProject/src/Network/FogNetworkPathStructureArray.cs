/*
 * A plain list of network path structures exposed through the array interface.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    internal class FogNetworkPathStructureArray : List<IFogNetworkPathStructure>, IFogNetworkPathStructureArray
    {
    }
}
