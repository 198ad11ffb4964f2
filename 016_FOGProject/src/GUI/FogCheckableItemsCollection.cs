using System;
using System.Collections;
using System.Collections.Generic;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Class represents a strong typed collection for checkable items.
    /// </summary>
    public class FogCheckableItemsCollection: IEnumerable<CheckableItem>
    {
        /// <summary>
        /// Items are keyed by Name; enumeration follows the dictionary's value order, not
        /// necessarily the order in which items were added.
        /// </summary>
        private IDictionary<String,CheckableItem> m_checkableItems = new Dictionary<String,CheckableItem>();

        /// <summary>
        /// Adds a single checkable item
        /// </summary>
        /// <param name="item">Item to add.</param>
        public void Add(CheckableItem item)
        {
            // Add throws on a null item or on a duplicate name.
            m_checkableItems.Add(item.Name, item);
        }

        /// <summary>
        /// Adds a range of checkable items
        /// </summary>
        /// <param name="items">Array range of items</param>
        public void AddRange(params CheckableItem[] items)
        {
            foreach(var item in items)
                Add(item);
        }

        /// <summary>
        /// Returns a value from the list
        /// </summary>
        /// <param name="key"></param>
        /// <returns>CheckableItem or Null value</returns>
        public CheckableItem TryGetValue(string key)
        {
            CheckableItem item = null;
            // A missing key gives null instead of throwing.
            m_checkableItems.TryGetValue(key, out item);
            return item;
        }

        /// <summary>
        /// Returns an IEnumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator<CheckableItem> GetEnumerator()
        {
            return m_checkableItems.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
