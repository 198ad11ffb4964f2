/*
 * List operations for items shown in a data grid view: add one or many, insert at a position,
 * remove by item, by index or by a set of indices, read the selection and refresh the shown
 * values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FOG.Interfaces
{
    public interface IListDataGridViewStrategy<T>
    {
        void Add(T item);

        void AddItems(IEnumerable<T> items);

        void Insert(T item, int position);

        void Remove(T item);

        void Remove(IEnumerable<int> indices);

        void RemoveAt(int position);        

        /// <summary>
        /// Returned as a ReadOnlyCollection, so callers can read the selection through it but
        /// cannot change it.
        /// </summary>
        ReadOnlyCollection<T> SelectedItemsCopy { get; }

        IEnumerable<int> SelectedIndices { get; }

        void UpdateValues();
    }
}
