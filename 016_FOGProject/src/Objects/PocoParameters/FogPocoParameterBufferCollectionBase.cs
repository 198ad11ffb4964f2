/*
 * Wraps an ObservableCollection of status-tracking rows and turns list and property events into
 * row-status bookkeeping. Adds and removes on the inner list reach virtual hooks through its
 * CollectionChanged event. Adding subscribes to the item's property events, and removing marks the
 * item Stale and, unless it was New, keeps it in a separate delete list. Property changes on an
 * Unchanged row mark it Changed, and both changing and changed notifications go to overridable
 * hooks and are re-raised as collection events. CollectRowsOfStatus and
 * CheckIfCollectionHasBeenUpdated read this state to report which rows were added, changed or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using FOG.Interfaces;
using System.Linq;

namespace FOG.Project.Objects.PocoParameters
{
    public abstract class FogPocoParameterBufferCollectionBase<T> : IFogList<T>
    where T : ITracksStatus, IPocoParameterBuffer
    {
        /// <summary>
        /// These are the visible items; every add or remove on this list, including one made
        /// through DataSource, passes through OnItemCollectionChanged.
        /// </summary>
        protected ObservableCollection<T> m_itemList = new ObservableCollection<T>();
        /// <summary>
        /// Holds rows removed while not New; CollectRowsOfStatus reports them as the Stale rows,
        /// and only Clear empties the list.
        /// </summary>
        protected List<T> m_deleteItemList = new List<T>();

        protected FogPocoParameterBufferCollectionBase()
        {
            m_itemList.CollectionChanged += OnItemCollectionChanged;
        }

        private void OnItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are dispatched; a Reset, Replace or Move reaches no hook, which
            // is why Clear unsubscribes items itself.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (T item in e.OldItems)
                {
                    OnItemRemovedFromCollection(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (T item in e.NewItems)
                {
                    OnItemAddedToCollection(item);
                }
            }
        }

        public void Add(T item)
        {
            m_itemList.Add(item);
            // A Stale item goes straight down the removal path: it is subscribed on add, then the
            // remove hook sees a status other than New and puts it in m_deleteItemList. It ends up
            // queued for deletion and absent from the visible list.
            if (item.Status == FogRowStatuses.Stale)
            {
                Remove(item);
            }
        }

        protected virtual void OnItemAddedToCollection(T item)
        {
            SubscribeToChangedEvent(item);
        }

        public void Insert(int position, T item)
        {
            m_itemList.Insert(position, item);
            if (item.Status == FogRowStatuses.Stale)
            {
                Remove(item);
            }
        }

        public void Remove(T item)
        {
            // If the item is not in the list, ObservableCollection raises no CollectionChanged
            // event, so no hook runs and nothing is recorded.
            m_itemList.Remove(item);
        }

        public void RemoveAll()
        {
            // The snapshot lets each Remove change m_itemList without breaking the loop; unlike
            // Clear, every item passes through the removal hook, so non-New items are queued for
            // deletion.
            var items = new List<T>(m_itemList);
            foreach (var item in items)
                Remove(item);
            OnAllItemsRemoved();
        }

        protected virtual void OnItemRemovedFromCollection(T item)
        {
            // A New row has nothing stored to delete, so removing one queues nothing, but every
            // removed row is marked Stale. Example: removing a Changed row adds it to
            // m_deleteItemList, while removing a New row does not.
            if (item.Status != FogRowStatuses.New)
            {
                m_deleteItemList.Add(item);
            }
            item.Status = FogRowStatuses.Stale;
            OnItemRemoved(item);
        }

        public T this[int index]
        {
            get { return m_itemList[index]; }
        }

        public virtual void Clear()
        {
            // Handlers are detached here because the reset raised by m_itemList.Clear reaches no
            // hook; statuses are left as they are and pending deletions are discarded.
            foreach (T item in m_itemList)
            {
                UnsubscribeFromChangedEvent(item);
            }
            m_itemList.Clear();
            m_deleteItemList.Clear();
        }

        public int Count
        {
            get { return m_itemList.Count; }
        }

        public IEnumerable<T> CollectRowsOfStatus(FogRowStatuses status)
        {
            var rows = new List<T>();
            // Stale rows come from the delete list, not the visible list, and other statuses are
            // filtered from the current items; copying into a new list keeps later edits to the
            // collection from changing the result.
            rows.AddRange(status == FogRowStatuses.Stale ? m_deleteItemList : this.Where(item => item.Status == status));
            return rows;
        }

        public bool CheckIfCollectionHasBeenUpdated()
        {
            // Pending deletions alone count as an update, even when every visible row is
            // Unchanged.
            return m_deleteItemList.Any() || this.Any(item => item.Status != FogRowStatuses.Unchanged);
        }



        #region IListWithEvents<T> Members

        /// <summary>
        /// Returns the live list, so edits made through it trigger the same hooks but skip the
        /// Stale check in Add and Insert.
        /// </summary>
        public ObservableCollection<T> DataSource
        {
            get { return m_itemList; }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void OnPropertyChanged(T sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        
        protected void OnPropertyChanging(T sender, PropertyChangingEventArgs e)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(sender, e);
            }
        }

        public event EventHandler ItemChanged;
        
        /// <summary>
        /// Subscribers get the collection as sender and empty arguments; the item itself is not
        /// passed on, here or in OnItemRemoved.
        /// </summary>
        protected void OnItemChanged(T item)
        {
            if (ItemChanged != null)
            {
                ItemChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ItemRemoved;
        
        protected void OnItemRemoved(T item)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, EventArgs.Empty);
            }
        }

        public event EventHandler AllItemsRemoved;
        
        protected void OnAllItemsRemoved()
        {
            if (AllItemsRemoved != null)
            {
                AllItemsRemoved(this, EventArgs.Empty);
            }
        }

        protected void SubscribeToChangedEvent(T item)
        {
            item.PropertyChanged += OnItemPropertyChanged;
            item.PropertyChanging += OnItemPropertyChanging;
        }

        protected void UnsubscribeFromChangedEvent(T item)
        {
            item.PropertyChanged -= OnItemPropertyChanged;
            item.PropertyChanging -= OnItemPropertyChanging;
        }

        private void OnItemPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            var item = (T)sender;
            // PropertyChangingEventArgs carries only the name, so the still-current value is read
            // by reflection on T before the setter replaces it, then handed to
            // OnItemValueChanging.
            var previousValue = typeof(T).GetProperty(e.PropertyName).GetValue(item, null);
            OnItemValueChanging(item, e.PropertyName, previousValue);
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = (T)sender;
            // Only Unchanged moves to Changed; a New row stays New, and Changed or Stale rows keep
            // their status.
            if (item.Status == FogRowStatuses.Unchanged)
            {
                item.Status = FogRowStatuses.Changed;
            }
            OnItemValueChanged(item, e.PropertyName);
        }

        /// <summary>
        /// Overrides call this base first, which forwards the notification as the collection's own
        /// PropertyChanging event.
        /// </summary>
        protected virtual void OnItemValueChanging(T sender, string propertyName, object previousValue)
        {
            OnPropertyChanging(sender, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnItemValueChanged(T sender, string propertyName)
        {
            OnPropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            OnItemChanged(sender);
        }

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_itemList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public virtual void Dispose()
        {
            // Clear detaches the item handlers first; then the collection's own list handler is
            // detached and both lists are dropped.
            Clear();
            if (m_itemList != null)
                m_itemList.CollectionChanged -= OnItemCollectionChanged;
            m_itemList = null;
            m_deleteItemList = null;
        }
    }
}
