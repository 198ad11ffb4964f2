/*
 * Declares a row list tied to one element, with add, remove, index and OID lookup. Filtering by
 * status returns a new collection. It also produces a standard geodatabase query filter and keeps
 * a settable ID field name.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// An IFogRowCollection represents a list of IFogRows
    /// </summary> 
    public interface IFogRowCollection : IEnumerable<IFogRow>
    {      
        IFogElement Element { get; }

        void Add(IFogRow row);
        void Remove(IFogRow row);
        IFogRow this[int index] { get; }
        void Clear();
        /// <summary>
        /// The shallowClone flag chooses between a shallow and a deep copy of the collection.
        /// </summary>
        IFogRowCollection Clone(bool shallowClone);

        int Count { get; }
        IFogRowCollection CollectRowsOfStatus(FogRowStatuses status);
        IQueryFilter MakeStandardQuery();

        IFogRow GetByOID(int oid);
        string IdFieldFogName { get; set; }
        void ApplyAllRows();

        bool CheckIfCollectionHasBeenUpdated();
    }
}
