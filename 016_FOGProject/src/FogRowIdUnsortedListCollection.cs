/*
 * Row collection that also indexes rows by the string form of their ID field, keeping for each ID
 * an unordered list in insertion order. It needs only the ID field index; while that is unset, Add
 * defers to the base collection. A row-value handler moves a row between ID lists when its ID
 * changes, and Remove and Clear keep the index matching the base registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project
{
    public class FogRowIdUnsortedListCollection : FogRowCollectionBase, IFogRowIdListCollection
    {
        private IDictionary<string, IList<IFogRow>> m_rowsById = new Dictionary<string, IList<IFogRow>>();

        public FogRowIdUnsortedListCollection(IFogElement element) : base(element)
        {
        }

        #region Implementation of IFogRowIdListCollection

        /// <summary>
        /// Returns the stored list itself, not a copy, so it reflects later adds and removals for
        /// that ID; the result is null for a null or unknown ID.
        /// </summary>
        public IList<IFogRow> this[string id]
        {
            get
            {
                IList<IFogRow> lst;
                return (id != null && m_rowsById.TryGetValue(id, out lst)) ? lst : null;
            }
        }

        public int UniqueIdCount
        {
            get { return m_rowsById.Count; }
        }

        public ICollection<string> IdCollection
        {
            get { return m_rowsById.Keys; }
        }

        public override void Add(IFogRow row)
        {
            if (m_idFieldIndex < 0)
            {
                base.Add(row);
                return;
            }

            object v = row[m_idFieldIndex];
            var id = v == null ? null : v.ToString();
            // A null ID leaves lst null, so the row is registered and subscribed but filed under
            // no ID until its ID is set.
            IList<IFogRow> lst = null;
            if (id != null && !m_rowsById.TryGetValue(id, out lst))
            {
                lst = new List<IFogRow>();
                m_rowsById[id] = lst;
            }

            RegisterNewRow(row);
            if (lst != null)
            {
                lst.Add(row);
            }
            row.RowValueChanged += OnRowValueChanged;
        }

        public override void Remove(IFogRow row)
        {
            // Only rows already marked Removed leave the ID index; every row goes through
            // base.Remove.
            if (row.RowStatus == FogRowStatuses.Removed)
            {
                object v = row[m_idFieldIndex];
                var id = v == null ? null : v.ToString();
                IList<IFogRow> lst;
                if (id != null && m_rowsById.TryGetValue(id, out lst))
                {
                    lst.Remove(row);
                    // An emptied list is dropped so that UniqueIdCount counts only IDs that still
                    // hold rows.
                    if (lst.Count == 0)
                    {
                        m_rowsById.Remove(id);
                    }
                    row.RowValueChanged -= OnRowValueChanged;
                }
            }
            base.Remove(row);
        }

        /// <summary>
        /// Removes every row under the ID; a Removed row drops out of the live list when removed,
        /// so the position is not advanced for it.
        /// </summary>
        public void Remove(string id)
        {
            IList<IFogRow> associated = this[id];
            if (associated != null && associated.Count > 0)
            {
                int i = 0;
                while (i < associated.Count)
                {
                    if (associated[i].RowStatus == FogRowStatuses.Removed) //will be unregistered, so it is no longer enumerated by associated
                    {
                        Remove(associated[i]);
                    }
                    else
                    {
                        Remove(associated[i]);
                        i++;
                    }
                }
            }
        }

        public override void Clear()
        {
            base.Clear();

            m_rowsById.Clear();
        }

        protected override IFogRowCollection MakeNewCollection()
        {
            return new FogRowIdUnsortedListCollection(Element);
        }

        private void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            if (valueIndex == m_idFieldIndex)
            {
                using (sender.CreateInternalUpdateSession())
                {
                    var newId = sender[valueIndex];
                    IList<IFogRow> lst;
                    // The null check covers a row that had no ID before, so it is only added under
                    // its new ID; for example, a row going from null to "7" lands in list "7".
                    if (previousValue != null && m_rowsById.TryGetValue(previousValue.ToString(), out lst))
                    {
                        lst.Remove(sender);
                        if (lst.Count == 0)
                        {
                            m_rowsById.Remove(previousValue.ToString());
                        }
                    }

                    if (!m_rowsById.TryGetValue(newId.ToString(), out lst))
                    {
                        lst = new List<IFogRow>();
                        m_rowsById[newId.ToString()] = lst;
                    }

                    lst.Add(sender);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            m_rowsById = null;
        }
        #endregion
    }
}
