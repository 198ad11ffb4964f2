/*
 * A table cell holding an ordered list of values of any type, plus a separator string. Each typed
 * constructor and Add overload appends one value. The indexer returns null for an index outside
 * the list and ignores writes to such an index.
 */
using System.Collections.Generic;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    /// <summary>
    /// Один элемент строки в табличном представлении, имеющем заголовок
    /// </summary>
    internal class TableRowItem : ITableRowItem
    {
        /// <summary>
        /// Default separator, used while no custom one is set.
        /// </summary>
        const string SEPARATOR = "/";

        protected List<object> m_objects = new List<object>();

        public TableRowItem()
        {
        }

        public TableRowItem(string value)
        {
            m_objects.Add(value);
        }

        public TableRowItem(int value)
        {
            m_objects.Add(value);
        }

        public TableRowItem(double value)
        {
            m_objects.Add(value);
        }

        #region ITableRowItem Members

        public object this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                return m_objects[index];
            }
            set
            {
                // Out-of-range writes are ignored, so the indexer cannot grow the cell; only Add
                // appends.
                if (index >= 0 && index < Count)
                {
                    m_objects[index] = value;
                }
            }
        }

        public void Add(double item)
        {
            m_objects.Add(item);
        }

        public void Add(int item)
        {
            m_objects.Add(item);
        }

        public void Add(string item)
        {
            m_objects.Add(item);
        }

        public void Add(object item)
        {
            m_objects.Add(item);
        }

        /// <summary>
        /// Values come in insertion order, and the list itself is returned, not a copy.
        /// </summary>
        public IEnumerable<object> Values
        {
            get
            {
                return m_objects;
            }
        }

        public int Count
        {
            get
            {
                return m_objects.Count;
            }
        }

        public void Clear()
        {
            m_objects.Clear();
        }

        private string m_separator = null;
        public string Separator
        {
            get
            {
                // A null field falls back to the default, so assigning null restores it.
                return m_separator ?? SEPARATOR;
            }
            set
            {
                m_separator = value;
            }
        }

        #endregion
    }
}
