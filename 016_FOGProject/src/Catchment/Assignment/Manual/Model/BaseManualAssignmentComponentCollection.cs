/*
 * Keeps an ordered list of manual-assignment components and funnels all notifications into one
 * Changed event. Add raises an Add event, RemoveAllWhere raises a Remove event for each item it
 * drops, and every item added through AddNoEvents is subscribed so that its own Changed events are
 * forwarded unchanged. Items are found by element plus ID. Subclasses decide through
 * RemoveFromChildrenIfAny how removal reaches nested components.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    public abstract class BaseManualAssignmentComponentCollection<T>
        : IManualAssignmentComponentCollection, IManualAssignmentComponentCollectionImpl where T : IManualAssignmentComponent
    {
        public event EventHandler<ManualAssignmentChangedEventArgs> Changed;

        public bool Contains(IFogElement element, string id)
        {
            return IndexOf(element, id) > -1;
        }

        /// <summary>
        /// A linear scan that compares both Element and ID with == and returns the first matching
        /// index; an empty list or no match gives -1, which Contains relies on.
        /// </summary>
        public int IndexOf(IFogElement element, string id)
        {
            var n = m_internalList.Count;
            for (int i = 0; i < n; i++)
            {
                var itemAtI = m_internalList[i];
                if (itemAtI.Element == element)
                {
                    if (m_internalList[i].ID == id)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        protected int Count { get { return m_internalList.Count; } }
        int IManualAssignmentComponentCollectionImpl.Count { get { return Count; } }

        IManualAssignmentComponent IManualAssignmentComponentCollectionImpl.this[int index]
        {
            get { return m_internalList[index]; }
        }

        /// <summary>
        /// Removes by position without raising Changed.
        /// </summary>
        void IManualAssignmentComponentCollectionImpl.RemoveAt(int index)
        {
            m_internalList.RemoveAt(index);
        }

        /// <summary>
        /// After RemoveAt, the i-- makes the loop re-check the same index, which now holds the next
        /// item. For example, with [A, B, C] and A matching at i = 0, A is removed, i goes to -1
        /// and then 0, and B is tested next. Items that are kept get the same condition applied to
        /// their children.
        /// </summary>
        public void RemoveAllWhere(Predicate<IManualAssignmentComponent> condition)
        {
            for (int i = 0; i < m_internalList.Count; i++)
            {
                var assignmentComponent = (IManualAssignmentComponent)m_internalList[i];
                if (condition.Invoke(assignmentComponent))
                {
                    m_internalList.RemoveAt(i--);
                    var args = new ManualAssignmentChangedEventArgs(
                        NotifyCollectionChangeAction.Remove,
                        assignmentComponent,
                        null);
                    OnChanged(args);
                }
                else
                {
                    RemoveFromChildrenIfAny(assignmentComponent, condition);
                }
            }
        }

        public void Add(T item)
        {
            AddNoEvents(item);
            var args = new ManualAssignmentChangedEventArgs(
                NotifyCollectionChangeAction.Add,
                null,
                item);
            OnChanged(args);
        }

        /// <summary>
        /// Subscribes to the item before storing it; subclasses can call this to fill the list
        /// without raising an Add event.
        /// </summary>
        protected virtual void AddNoEvents(T item)
        {
            SetupChangedEvent(item);
            m_internalList.Add(item);
        }

        /// <summary>
        /// Empties the list without raising any event.
        /// </summary>
        protected void ClearWithoutEvents()
        {
            m_internalList.Clear();
        }

        protected abstract void RemoveFromChildrenIfAny(IManualAssignmentComponent sourceComponent, Predicate<IManualAssignmentComponent> condition);

        protected virtual void SetupChangedEvent(IManualAssignmentComponent item)
        {
            item.Changed += OnItemChanged;
        }

        protected virtual void CancelChangedEvent(IManualAssignmentComponent item)
        {
            item.Changed -= OnItemChanged;
        }

        void OnItemChanged(object sender, ManualAssignmentChangedEventArgs e)
        {
            OnChanged(e);
        }

        /// <summary>
        /// The handler is copied to a local first, so it cannot become null between the check and
        /// the call.
        /// </summary>
        protected void OnChanged(ManualAssignmentChangedEventArgs e)
        {
            var handlrChanged = Changed;
            if (handlrChanged != null) handlrChanged(this, e);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_internalList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Backing store shared by every member; readonly, so the list object is never replaced,
        /// only its contents.
        /// </summary>
        readonly Collection<T> m_internalList = new Collection<T>();
    }
}
