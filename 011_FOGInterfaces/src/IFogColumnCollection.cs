/*
 * Exposes an enumerable of special-object table column definitions.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogColumnCollection
    {
        IEnumerable<IFogSpecialObjectTableColumn> Columns { get; }
    }
}
