/*
 * Holds an ordered set of titled, read-only lists and tracks which one is selected by index,
 * raising CurrentIndexChanged when that index changes. Each AddNewList call wraps its array in a
 * Group, and the first addition moves the selection from -1, meaning none, to 0. SelectedList and
 * FirstSelectedItem read through the current index, and enumeration yields the groups in insertion
 * order as groupings keyed by title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace FOG.Common
{
    #region FOGNamedListsContainer<T>
    [DebuggerDisplay("Count = {Count} | Current index = {CurrentIndex}")]
    public sealed class FOGNamedListsContainer<T> : Interfaces.IFOGNamedListsContainer<T>
    {
        /// <summary>
        /// Pairs a title with a ReadOnlyCollection over the given array; that wrapper does not
        /// copy, so later changes to the array show through the group.
        /// </summary>
        private sealed class Group : IGrouping<string, T>
        {
            private readonly ReadOnlyCollection<T> m_groupItems;

            public Group(string groupName, T[] items)
            {
                Key = groupName;
                m_groupItems = new ReadOnlyCollection<T>(items);
            }

            public ReadOnlyCollection<T> List
            {
                get { return m_groupItems; }
            }

            #region IGrouping<string,T> Members

            public string Key { get; private set; }

            #endregion

            #region IEnumerable<T> Members

            public IEnumerator<T> GetEnumerator()
            {
                return m_groupItems.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        private int m_currentIndex = -1;
        private readonly List<Group> m_containedItems = new List<Group>();

        public void AddNewList(string title, params T[] list)
        {
            m_containedItems.Add(new Group(title, list));
            // Only the first list added selects itself, and later additions keep the current
            // choice; the field is set directly, so no CurrentIndexChanged is raised for it.
            if (m_currentIndex < 0)
                m_currentIndex = 0;
        }

        #region FogNamedListsContainer<T> Members

        public int Count
        {
            get { return m_containedItems.Count; }
        }

        public int CurrentIndex
        {
            get { return m_currentIndex; }
            set
            {
                // Assigning the same index is ignored, so handlers run only on a real change; no
                // range check is made, so an index outside 0..Count-1 makes SelectedList throw
                // when read.
                if (m_currentIndex == value) return;

                m_currentIndex = value;
                RaiseCurrentIndexChanged();
            }
        }

        public event EventHandler CurrentIndexChanged;

        public IList<T> SelectedList
        {
            // -1 means no list has been added yet and yields null rather than an empty list.
            get { return m_currentIndex < 0 ? null : m_containedItems[m_currentIndex].List; }
        }

        public T FirstSelectedItem
        {
            get
            {
                var selectedList = SelectedList;
                // Gives default(T) both when nothing is selected and when the selected list is
                // empty.
                return selectedList != null && selectedList.Count > 0 ? selectedList[0] : default(T);
            }
        }

        #endregion

        #region IEnumerable<IGrouping<string,T>> Members

        public IEnumerator<IGrouping<string, T>> GetEnumerator()
        {
            foreach (var group in m_containedItems)
                yield return group;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        private void RaiseCurrentIndexChanged()
        {
            // Reads the delegate into a local once, so a handler removed between the check and the
            // call cannot leave a null to invoke.
            var handler = CurrentIndexChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
    #endregion
}
