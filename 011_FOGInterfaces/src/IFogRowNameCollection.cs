using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Help-Structure for generating lists based on oid, id and element name
    /// </summary>
    public interface IFogRowNameCollection
    {
        /// <summary>
        /// Names are grouped by their element.
        /// </summary>
        void Add(IFogRowName name);
        void Add(IEnumerable<IFogRowName> names);
        bool Contains(IFogRowName name);
        /// <summary>
        /// Every name gathered for the given element.
        /// </summary>
        IFogElementRowNames GetAllFromGroup(IFogElement element);
        /// <summary>
        /// Elements that have at least one name here.
        /// </summary>
        IEnumerable<IFogElement> Elements { get; }
        void Clear();
    }
}
