using System;
using System.Collections;
using System.Collections.Generic;

namespace Thiessen.Core.Classic.Fortune {

    /// <summary>
    /// Provides a priority queue class based on binary heap.
    /// </summary>
    /// <typeparam name="T">The type of elements in the queue.</typeparam>
    internal class BinaryPriorityQueue<T> : IPriorityQueue<T>
        where T : class {

        /// <summary>
        /// Heap stored in a flat list: the children of index i sit at 2i+1 and 2i+2, the parent at
        /// (i-1)/2.
        /// </summary>
        readonly BinaryPriorityQueueList<T> m_innerList = new BinaryPriorityQueueList<T>();

        /// <summary>
        /// Constructs a new binary priority queue using Comparer.Default.
        /// </summary>
        public BinaryPriorityQueue() : this(Comparer.Default) { }

        /// <summary>
        /// Constructs a new binary priority queue using the provided comparer.
        /// </summary>
        /// <param name="comparer">Comparer to use.</param>
        public BinaryPriorityQueue(IComparer comparer) {
            // The smallest item by the comparer comes out first; for example, with
            // Comparer.Default and ints, 1 pops before 5.
            m_innerList.ListComparer = comparer;
        }

        /// <summary>
        /// Constructs a new binary priority queue using Comparer.Default.
        /// </summary>
        /// <param name="capacity">Initial capacity to allocate in the underlying heap array.</param>
        public BinaryPriorityQueue(int capacity) : this(Comparer.Default, capacity) { }

        /// <summary>
        /// Constructs a new binary priority queue using the provided comparer.
        /// </summary>
        /// <param name="comparer">Comparer to use.</param>
        /// <param name="capacity">Initial capacity to allocate in the underlying heap array.</param>
        BinaryPriorityQueue(IComparer comparer, int capacity) {
            m_innerList.ListComparer = comparer;
            m_innerList.Capacity = capacity;
        }

        /// <summary>
        /// Pushes an object onto the PQ.
        /// </summary>
        /// <param name="obj">The new object.</param>
        /// <returns>The index in the list where the object is _now_. This will change when objects are taken from or put onto the PQ.</returns>
        public int Push(T obj) {
            // Sift up: the new item is added at the end and swapped with its parent while it
            // compares lower. For example, pushing 1 onto [3,5] puts it at index 2, then swaps it
            // with index 0.
            int p = m_innerList.Count;
            m_innerList.Add(obj);// O(1)
            while (p > 0) {
                int p2 = (p - 1) / 2;
                if (m_innerList.OnCompare(p, p2) < 0) {
                    m_innerList.SwitchElements(p, p2);
                    p = p2;
                } else {
                    break;
                }
            }
            return p;
        }

        /// <summary>
        /// Pops the highest priority object off the top of the PQ
        /// </summary>
        /// <returns>The highest priority object.</returns>
        public T Pop() {
            // Throws on an empty queue because index 0 does not exist; check Count or IsNotEmpty
            // first.
            T result = m_innerList[0];
            ReorderQueueOnPop();
            return result;
        }

        void ReorderQueueOnPop() {
            ReorderQueueOnPop(m_innerList);
        }

        static void ReorderQueueOnPop(BinaryPriorityQueueList<T> innerList) {
            int p = 0;
            // Moves the last item to the root and drops the tail, then sifts it down to restore
            // the heap.
            innerList[0] = innerList[innerList.Count - 1];
            innerList.RemoveAt(innerList.Count - 1);// O(1)
            for (; ; ) {
                int p0 = p;
                int p1 = 2 * p + 1;
                int p2 = 2 * p + 2;
                // Takes the smaller of the two children, so the parent ends up no greater than
                // either child.
                if (innerList.Count > p1 && innerList.OnCompare(p, p1) > 0) // links kleiner?
                    p = p1;
                if (innerList.Count > p2 && innerList.OnCompare(p, p2) > 0) // rechts noch kleiner?
                    p = p2;

                // Stops once neither child is smaller than the item.
                if (p == p0)
                    break; // . -> unten fertig
                innerList.SwitchElements(p, p0);
            }
        }

        /// <summary>
        /// Notify the PQ that the object at position index has changed
        /// and the PQ needs to restore order.
        /// Since you dont have access to any indexes (except by using the
        /// explicit IList.this[] implementation) you should not call this
        /// function without knowing exactly what you do.
        /// </summary>
        /// <param name="index">The index of the changed object.</param>
        public void Update(int index) {
            // Restores order after the item at the index changes: first it tries to sift up, and
            // only if it did not move does it try to sift down.
            int p = index;
            for (; ; ) {
                if (p == 0)
                    break;
                int p2 = (p - 1) / 2;
                if (m_innerList.OnCompare(p, p2) < 0) {
                    m_innerList.SwitchElements(p, p2);
                    p = p2;
                } else {
                    break;
                }
            }
            // Having moved up, the item is smaller than its old parent, so it is also smaller than
            // its new children and sifting down is not needed.
            if (p < index)
                return;
            for (; ; ) {
                int p0 = p;
                int p1 = 2 * p + 1;
                int p2 = 2 * p + 2;
                if (m_innerList.Count > p1 && m_innerList.OnCompare(p, p1) > 0) // links kleiner?
                    p = p1;
                if (m_innerList.Count > p2 && m_innerList.OnCompare(p, p2) > 0) // rechts noch kleiner?
                    p = p2;

                if (p == p0)
                    break; // . -> unten fertig
                m_innerList.SwitchElements(p, p0);
            }
        }

        /// <summary>
        /// Returns the highest priority object.
        /// </summary>
        /// <returns>The highest priority object.</returns>
        public T Peek() {
            // Unlike Pop, Peek returns null on an empty queue, because T is a reference type.
            if (m_innerList.Count > 0)
                return m_innerList[0];
            return default(T);
        }

        /// <summary>
        /// Check to see if an object is already in the PQ.
        /// </summary>
        /// <param name="value">The object to search for.</param>
        /// <returns>True if the object is in the PQ.</returns>
        public bool Contains(T value) { return m_innerList.Contains(value); }

        /// <summary>
        /// Removes all objects from the PQ.
        /// </summary>
        public void Clear() { m_innerList.Clear(); }

        /// <summary>
        /// Returns number of objects in PQ.
        /// </summary>
        public int Count => m_innerList.Count;

        public bool IsNotEmpty => m_innerList.Count > 0;

        /// <summary>
        /// Enumerates in heap order, not in priority order.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return m_innerList.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return m_innerList.GetEnumerator(); }

        public void CopyTo(T[] array, int index) {
            m_innerList.CopyTo(array, index);
        }

        public object SyncRoot => this;

        public void Add(T item) {
            Push(item);
        }

        bool ICollection<T>.IsReadOnly => false;

        /// <summary>
        /// Removing by item or by position is not supported; only Pop removes items.
        /// </summary>
        public bool Remove(T item) {
            throw new NotSupportedException();
        }

        public int IndexOf(T item) {
            throw new NotSupportedException();
        }

        public void Insert(int index, T item) {
            throw new NotSupportedException();
        }

        void IList<T>.RemoveAt(int index) {
            throw new NotSupportedException();
        }

        T IList<T>.this[int index] {
            get { return m_innerList[index]; }
            set {
                // Replacing an item goes through Update, so the heap order stays valid.
                m_innerList[index] = value;
                Update(index);
            }
        }
    }

    /// <summary>
    /// List that backs the heap, with swapping and comparison by index.
    /// </summary>
    internal sealed class BinaryPriorityQueueList<T> : List<T>
        where T : class {

        /// <summary>
        /// Constructs a new BinaryList using Comparer.Default.
        /// </summary>
        public BinaryPriorityQueueList() : this(Comparer.Default) { }

        /// <summary>
        /// Constructs a new BinaryList using the provided comparer.
        /// </summary>
        /// <param name="comparer">Comparer to use.</param>
        public BinaryPriorityQueueList(IComparer comparer) {
            ListComparer = comparer;
        }

        /// <summary>
        /// Constructs a new BinaryList using Comparer.Default.
        /// </summary>
        /// <param name="capacity">Initial capacity to allocate.</param>
        public BinaryPriorityQueueList(int capacity) : this(Comparer.Default, capacity) { }

        /// <summary>
        /// Constructs a new BinaryList using the provided comparer.
        /// </summary>
        /// <param name="comparer">Comparer to use.</param>
        /// <param name="capacity">Initial capacity to allocate.</param>
        BinaryPriorityQueueList(IComparer comparer, int capacity) {
            ListComparer = comparer;
            Capacity = capacity;
        }

        /// <summary>
        /// The comparer set in the ctor.
        /// </summary>
        public IComparer ListComparer { get; set; }

        /// <summary>
        /// Switches two elements. This method is unsafe; it is the responsibility
        /// of the caller to validate the indices.
        /// </summary>
        /// <param name="i">First element.</param>
        /// <param name="j">Second element.</param>
        public void SwitchElements(int i, int j) {
            T h = this[i];
            this[i] = this[j];
            this[j] = h;
        }

        /// <summary>
        /// Compares by position with the current comparer; the indexes must be in range.
        /// </summary>
        public int OnCompare(int i, int j) {
            return ListComparer.Compare(this[i], this[j]);
        }
    }
}
