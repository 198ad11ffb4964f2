/*
 * Keeps a binding list made of a fixed prefix of extra items followed by a live mirror of an
 * origin ExtendedBindingList. The constructor fills it from both lists and then subscribes to the
 * origin's AddingNew and ListChanged events. Each origin change is replayed here, with indices
 * shifted by the prefix length. A reset rebuilds the whole list while this list's own
 * notifications are held back, then raises one reset. The prefix list is kept by reference, so
 * each rebuild reads its current contents.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FOG.Common.ArcGisSystem.Containers
{
    public class ReadonlyCopyBindingList<T> : ExtendedBindingList<T>
    {
        #region Private fields

        private readonly List<T> m_additionalItems;
        private readonly ExtendedBindingList<T> m_originList;

        #endregion

        #region Public interface

        /// <summary>
        /// The base constructor copies the prefix items first and then the origin items, so local
        /// order matches ConvertToLocalIndex.
        /// </summary>
        public ReadonlyCopyBindingList(List<T> additionalItems, ExtendedBindingList<T> originList)
            : base(additionalItems.Concat(originList))
        {
            m_additionalItems = additionalItems;
            m_originList = originList;

            // When the origin adds a new object, it is also appended here. The origin's later
            // ItemAdded event replaces it with the added item through the handler below.
            m_originList.AddingNew += (sender, args) => { Add((T) args.NewObject); m_hasPendingNewItem = true; };
            m_originList.ListChanged += OriginListOnListChanged;
        }

        #endregion
        #region BindingList<T> overriden implementation

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // Set only during a reset rebuild, so the ClearItems and per-item Add calls raise no
            // events; ResetBindings then raises one notification for the whole rebuild.
            if (m_isListResetting)
            {
                return;
            }
            base.OnListChanged(e);
        }

        #endregion
        #region Origin list on list changed handler

        private bool m_isListResetting;
        private bool m_hasPendingNewItem;

        private void OriginListOnListChanged(object sender, ListChangedEventArgs args)
        {
            if (args.ListChangedType == ListChangedType.Reset)
            {
                m_isListResetting = true;
                try
                {
                    ClearItems();
                    foreach (T item in m_additionalItems.Concat(m_originList))
                    {
                        Add(item);
                    }
                }
                finally
                {
                    m_isListResetting = false;
                }

                ResetBindings();
            }
            else if (args.ListChangedType == ListChangedType.ItemMoved)
            {
                // The item is taken from its old local position, removed and reinserted at the new
                // local position.
                int oldIndex = ConvertToLocalIndex(args.OldIndex);
                T item = this[oldIndex];
                RemoveAt(oldIndex);
                Insert(ConvertToLocalIndex(args.NewIndex), item);
            }
            else if (args.ListChangedType == ListChangedType.ItemDeleted)
            {
                // The origin reports the deleted position in NewIndex, so that index is mapped to
                // a local index.
                RemoveAt(ConvertToLocalIndex(args.NewIndex));
            }
            else if (args.ListChangedType == ListChangedType.ItemAdded)
            {
                if (m_hasPendingNewItem)
                {
                    // The item appended on AddingNew is replaced by the item the origin actually added.
                    m_hasPendingNewItem = false;
                    RemoveAt(Count - 1);
                }
                Insert(ConvertToLocalIndex(args.NewIndex), m_originList[args.NewIndex]);
            }
            else if (args.ListChangedType == ListChangedType.ItemChanged && args.PropertyDescriptor == null
                     && args.NewIndex >= 0)
            {
                this[ConvertToLocalIndex(args.NewIndex)] = m_originList[args.NewIndex];
            }
        }

        private int ConvertToLocalIndex(int originalIndex)
        {
            // Negative indices, which mean no item, pass through unchanged.
            if (originalIndex < 0)
            {
                return originalIndex;
            }
            // Worked example: with 2 prefix items, origin index 3 maps to local index 5.
            return m_additionalItems.Count + originalIndex;
        }

        #endregion
    }
}
