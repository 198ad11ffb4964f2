using System.Collections;
using System.Collections.Generic;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Set that enumerates its items in the order they were added, so a graph comes out the same
    /// on every run.
    /// </summary>
    public class FortuneHashSet<T> : IEnumerable<T>
    {
        private readonly Dictionary<T, LinkedListNode<T>> m_nodes = new Dictionary<T, LinkedListNode<T>>();
        private readonly LinkedList<T> m_items = new LinkedList<T>();

        /// <summary>
        /// Returns false when an equal item is already held.
        /// </summary>
        public bool Add(T item)
        {
            if (m_nodes.ContainsKey(item))
            {
                return false;
            }

            m_nodes.Add(item, m_items.AddLast(item));
            return true;
        }

        public bool Remove(T item)
        {
            LinkedListNode<T> node;
            if (!m_nodes.TryGetValue(item, out node))
            {
                return false;
            }

            m_nodes.Remove(item);
            m_items.Remove(node);
            return true;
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
