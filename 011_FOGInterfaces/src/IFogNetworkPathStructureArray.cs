using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Structures along a network path element.
    /// </summary>
    public interface IFogNetworkPathStructureArray : IList<IFogNetworkPathStructure>
    {
    }
}
