/*
 * Groups rows by ID string: each ID indexes a list of rows, and UniqueIdCount counts the distinct
 * IDs.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogRowIdListCollection : IFogRowCollection
    {
        IList<IFogRow> this[string id] { get; }
        void Remove(string id);
        int UniqueIdCount { get; }
        ICollection<string> IdCollection { get; }
    }
}
