using System;
using System.Collections;
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Consumer entries kept in the order they were added and found by consumer type and consumer id
    /// (compared exactly); an entry whose key is already present is not added a second time.
    /// </summary>
    internal abstract class EpanetConsumerDataCollection<T> : IEnumerable<T> where T : class
    {
        private const string KEY_SEPARATOR = "\u001F";

        private readonly List<T> m_items = new List<T>();
        private readonly Dictionary<string, T> m_itemsByKey = new Dictionary<string, T>(StringComparer.Ordinal);

        /// <summary>
        /// The key of an entry, made by <see cref="CreateKey(string, string)"/> from its type and id.
        /// </summary>
        protected abstract string CreateKey(T consumerData);

        protected static string CreateKey(string typeId, string consumerId)
        {
            return (typeId ?? String.Empty) + KEY_SEPARATOR + (consumerId ?? String.Empty);
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsEmpty
        {
            get { return m_items.Count == 0; }
        }

        public void Add(T consumerData)
        {
            string key = CreateKey(consumerData);
            if (m_itemsByKey.ContainsKey(key))
                return;
            m_itemsByKey.Add(key, consumerData);
            m_items.Add(consumerData);
        }

        public bool ContainsItem(string typeId, string consumerId)
        {
            return m_itemsByKey.ContainsKey(CreateKey(typeId, consumerId));
        }

        /// <summary>
        /// The entry of the type and id, or null.
        /// </summary>
        public T GetItem(string typeId, string consumerId)
        {
            T item;
            return m_itemsByKey.TryGetValue(CreateKey(typeId, consumerId), out item) ? item : null;
        }

        public bool Remove(T consumerData)
        {
            if (consumerData == null || !m_itemsByKey.Remove(CreateKey(consumerData)))
                return false;
            return m_items.Remove(consumerData);
        }

        public void Clear()
        {
            m_items.Clear();
            m_itemsByKey.Clear();
        }

        /// <summary>
        /// Enumerates a copy, so entries may be removed while enumerating.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return new List<T>(m_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
