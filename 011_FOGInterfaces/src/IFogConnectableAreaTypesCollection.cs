/*
 * Groups runoff-source area types by string key. It is a named-groups container and also
 * enumerates as LINQ groupings, and it lists the names of connectable area elements.
 */
using System.Collections.Generic;
using System.Linq;

namespace FOG.Interfaces
{
    public interface IFogConnectableAreaTypesCollection : IFOGNamedGroupsContainer<IFogRunoffSourceAreaType>,
        IEnumerable<IGrouping<string, IFogRunoffSourceAreaType>>
    {
        IEnumerable<string> ConnectableAreaElementNames { get; }

        /// <summary>
        /// Area types of all groups.
        /// </summary>
        IEnumerable<IFogRunoffSourceAreaType> TotalContent { get; }
    }
}
