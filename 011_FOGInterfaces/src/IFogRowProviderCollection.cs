/*
 * Generic counterpart of IFogRowCollection for items that provide rows rather than being rows. It
 * mirrors status filtering, OID lookup and cloning, but returns typed collections. It adds an
 * IBindingList for data binding and bulk replacement of matching items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// An IFogRowCollection represents a list of IFogRows
    /// </summary> 
    public interface IFogRowProviderCollection<T> : IFogList<T> where T: IFogRowProvider
    {      
        IFogElement Element { get; }

        /// <summary>
        /// The returned binding pairs a provider with an exception, the shape used to report an
        /// item that failed while being added.
        /// </summary>
        IFogRowProviderLoadingExceptionBinding AddRemovingIfFailed(T row);

        IFogRowProviderCollection<T> Clone(bool shallowClone);

        int Count { get; }
        IFogRowProviderCollection<T> CollectRowsOfStatus(FogRowStatuses status);
        IQueryFilter MakeStandardQuery();

        T GetByOID(int oid);
        string IdFieldFogName { get; set; }
        void ApplyAllRows();

        bool CheckIfCollectionHasBeenUpdated(); 
        
        IBindingList DataSource { get; }

        /// <summary>
        /// The predicate picks the items to replace, and replacementItems supplies the new ones.
        /// </summary>
        void ReplaceItems(System.Predicate<T> selector, IEnumerable<T> replacementItems);
    }
}
