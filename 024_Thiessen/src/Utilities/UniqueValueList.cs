using System.Collections;
using System.Collections.Generic;

namespace Thiessen.Utilities
{
    /// <summary>
    /// List that holds each value once (by Equals) and offers index arithmetic on a closed ring.
    /// </summary>
    public class UniqueValueList<T> : IEnumerable<T>
    {
        private readonly List<T> m_items = new List<T>();

        public int Count
        {
            get { return m_items.Count; }
        }

        public T this[int index]
        {
            get { return m_items[index]; }
        }

        /// <summary>
        /// A value the list already holds is not added again.
        /// </summary>
        public void Add(T item)
        {
            if (!m_items.Contains(item))
            {
                m_items.Add(item);
            }
        }

        public void Insert(int index, T item)
        {
            if (!m_items.Contains(item))
            {
                m_items.Insert(index, item);
            }
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        /// <summary>
        /// Steps forward from the first index to the second around the ring; with 5 items, 3 to 1
        /// gives 3.
        /// </summary>
        public int GetDifferenceAlongCyclic(int fromIndex, int toIndex)
        {
            return WrapIndexCyclicIfNeed(toIndex - fromIndex);
        }

        public int WrapIndexCyclicIfNeed(int index)
        {
            int count = m_items.Count;
            if (count == 0)
            {
                return 0;
            }

            return ((index % count) + count) % count;
        }

        /// <summary>
        /// Removes the items from the first index to the second, both included, going around the
        /// ring; with 5 items, 3 to 1 removes 3, 4, 0 and 1.
        /// </summary>
        public void RemoveItemsCyclic(int fromIndex, int toIndex)
        {
            int count = GetDifferenceAlongCyclic(fromIndex, toIndex) + 1;
            if (fromIndex + count <= m_items.Count)
            {
                m_items.RemoveRange(fromIndex, count);
                return;
            }

            int tailCount = m_items.Count - fromIndex;
            m_items.RemoveRange(fromIndex, tailCount);
            m_items.RemoveRange(0, count - tailCount);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
