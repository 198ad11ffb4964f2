using System.Collections.Generic;

namespace FOG.Common.ArcGisSystem.Containers
{
    /// <summary>
    /// A stack with an upper bound. Once it is full, a push discards the oldest (bottom) item, so
    /// the most recent maxSize items are kept.
    /// </summary>
    public class LimitedSizeStack<T>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="maxSize">Maximum size of stack</param>
        public LimitedSizeStack(int maxSize)
        {
            m_list = new List<T>(maxSize);
            m_maxSize = maxSize;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="maxSize">Maximum size of stack</param>
        /// <param name="initialCapacity">Initial capacity</param>
        public LimitedSizeStack(int maxSize, int initialCapacity)
        {
            m_list = new List<T>(initialCapacity);
            m_maxSize = maxSize;
        }

        #endregion

        #region Protected fields

        protected readonly List<T> m_list;

        #endregion

        #region Public properties

        public int m_maxSize;

        #endregion

        #region Public methods

        public T Peek()
        {
            // Peek and Pop on an empty stack throw ArgumentOutOfRangeException, because the index
            // becomes -1.
            return m_list[m_list.Count - 1];
        }

        public T Pop()
        {
            T v = m_list[m_list.Count - 1];
            m_list.RemoveAt(m_list.Count - 1);
            return v;
        }

        public virtual void Push(T obj)
        {
            // Eviction needs a non-empty list whose count equals maxSize, so maxSize 0 never evicts
            // anything and the stack grows without bound. Changing the public m_maxSize below the
            // current count also stops eviction.
            if (m_list.Count > 0 && m_list.Count == m_maxSize)
            {
                // Removing index 0 shifts the whole list, so each push on a full stack costs O(n).
                m_list.RemoveAt(0);
            }

            m_list.Add(obj);
        }

        public void Clear()
        {
            m_list.Clear();
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        #endregion
    }
}
