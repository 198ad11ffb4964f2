/*
 * Enumerable collection of IConstructObject items with indexing, id lookup, nearest-item and
 * intersection search, and bulk selection.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IConstructPrimitiveArray<T> : IEnumerable<T> where T : IConstructObject
    {
        bool IsEmpty { get; }

        int Count { get; }

        void AddRange(IEnumerable<T> constructObjects);

        void Add(T constructObject);

        T this[int index] { get; }

        IDomain2D MaxEnvelope { get; set; }

        bool IsSelected { get; set; }

        T FindFirstById(string id);

        /// <summary>
        /// FindAllById returns a list of IIndexedConstructObject wrappers, while FindFirstById
        /// returns a single item.
        /// </summary>
        IList<IIndexedConstructObject<T>> FindAllById(string id);

        void Clear();

        IDomain2D GetElementExtent();

        string GetObjectString();

        string[] GetIdsAsArray();

        /// <summary>
        /// FindNearest returns an int position, whereas the intersection searches return an item
        /// id.
        /// </summary>
        int FindNearest(IPoint2D point2D);

        string FindIntersectingItemId(IPoint2D point2D);

        string FindIntersectingItemId(IDomain2D domain2D);

        bool DeselectAll();

        bool SelectAll();

        bool Select(IPoint2D point2D);

        bool Select(IDomain2D domain2D);
    }
}
