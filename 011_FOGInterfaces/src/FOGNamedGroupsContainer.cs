/*
 * Stores items in titled groups, kept in the order they were added, and tracks a selected group
 * index and a selected item. Setting the selected item also moves the group selection to the first
 * group that contains it. Both setters raise SelectionChanged. Reads such as SelectedGroupContent
 * and TotalContent are computed from the group list on each access instead of being cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Interfaces
{
    /// <summary>
    /// Items kept in titled groups, in the order the groups were added, with one group and
    /// optionally one item selected. The first group is selected until another index is set.
    /// </summary>
    public class FOGNamedGroupsContainer<T> : IFOGNamedGroupsContainer<T>
    {
        /// <summary>
        /// Duplicate titles are allowed; each Add makes a new group.
        /// </summary>
        private readonly List<IGrouping<string, T>> m_groups = new List<IGrouping<string, T>>();
        /// <summary>
        /// Starts at 0, so the first group is selected as soon as one exists.
        /// </summary>
        private int m_selectedGroupIndex;
        private T m_selectedItem;

        public event EventHandler SelectionChanged;

        public virtual void Add(string title, params T[] list)
        {
            // A null list becomes an empty group. The array is stored as passed, not copied, so
            // later changes to a caller's array show in the group.
            m_groups.Add(new NamedGroup(title, list ?? new T[0]));
        }

        public int Count
        {
            get { return m_groups.Count; }
        }

        /// <summary>
        /// Null when there is no group at the selected index.
        /// </summary>
        public IGrouping<string, T> SelectedGroup
        {
            get
            {
                // The index is never range-checked when set, so a value such as -1 or one past the
                // end yields null here instead of throwing.
                return m_selectedGroupIndex >= 0 && m_selectedGroupIndex < m_groups.Count
                    ? m_groups[m_selectedGroupIndex]
                    : null;
            }
        }

        public int SelectedGroupIndex
        {
            get { return m_selectedGroupIndex; }
            set
            {
                // Setting the same index again raises no event.
                if (m_selectedGroupIndex == value) return;
                m_selectedGroupIndex = value;
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Setting an item of another group selects that group too.
        /// </summary>
        public T SelectedItem
        {
            get { return m_selectedItem; }
            set
            {
                m_selectedItem = value;
                // Uses default equality through Contains, so an item found in two groups selects
                // the first of them. An item found nowhere is still stored, the group selection is
                // kept, and the event is raised regardless of change.
                int groupIndex = m_groups.FindIndex(group => group.Contains(value));
                if (groupIndex >= 0)
                {
                    m_selectedGroupIndex = groupIndex;
                }
                OnSelectionChanged();
            }
        }

        public IEnumerable<T> SelectedGroupContent
        {
            get
            {
                var group = SelectedGroup;
                // An empty sequence stands in for a missing group, so callers can enumerate
                // without a null check.
                return group != null ? (IEnumerable<T>) group : new T[0];
            }
        }

        public T FirstItemInSelectedGroup
        {
            // Throws InvalidOperationException when the selected group is empty or missing; the
            // next property returns default(T) instead.
            get { return SelectedGroupContent.First(); }
        }

        public T FirstOrDefaultItemInSelectedGroup
        {
            get { return SelectedGroupContent.FirstOrDefault(); }
        }

        /// <summary>
        /// The items of all groups.
        /// </summary>
        public IEnumerable<T> TotalContent
        {
            // Lazily flattens the groups in their order, so it reflects groups added after it was
            // obtained.
            get { return m_groups.SelectMany(group => group); }
        }

        public IEnumerator<IGrouping<string, T>> GetEnumerator()
        {
            return m_groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected void OnSelectionChanged()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            var handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Read-only group: a title plus the stored array, enumerated in array order.
        /// </summary>
        private sealed class NamedGroup : IGrouping<string, T>
        {
            private readonly T[] m_items;

            public NamedGroup(string key, T[] items)
            {
                Key = key;
                m_items = items;
            }

            public string Key { get; private set; }

            public IEnumerator<T> GetEnumerator()
            {
                return ((IEnumerable<T>) m_items).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
