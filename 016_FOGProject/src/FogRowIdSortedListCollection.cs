/*
 * Row collection that also indexes rows by the string form of their ID field, keeping for each ID
 * a SortedList of rows keyed by the value of a chosen sort field. SortFieldFogName must resolve to
 * a field before rows are added; otherwise Add falls back to the base collection only. Add, Remove
 * and Clear keep the index in step with the base registration, and a row-value handler moves a row
 * to another ID bucket when its ID field changes.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Linq;

namespace FOG.Project
{
    public class FogRowIdSortedListCollection : FogRowCollectionBase, IFogRowIdSortedListCollection
    {
        /// <summary>
        /// Maps ID text to that ID's rows ordered by sort value; an ID key exists only while its
        /// list is non-empty.
        /// </summary>
        private IDictionary<string, SortedList<IComparable, IFogRow>> m_rowsById = 
            new Dictionary<string, SortedList<IComparable, IFogRow>>();

        private int m_sortingFieldIndex;
        private string m_sortingFieldFogName;

        public FogRowIdSortedListCollection(IFogElement element) : base(element)
        {
            m_sortingFieldIndex = -1;
            m_sortingFieldFogName = string.Empty;
        }

        #region Implementation of IFogRowIdSortedListCollection


        /// <summary>
        /// Returns the SortedList's Values view, which follows later changes to that ID's rows; the
        /// result is null for a null or unknown ID.
        /// </summary>
        public IList<IFogRow> this[string id]
        {
            get
            {
                SortedList<IComparable, IFogRow> sortedL;
                return (id != null && m_rowsById.TryGetValue(id, out sortedL)) ? sortedL.Values : null;
            }
        }

        public int UniqueIdCount
        {
            get
            {
                return m_rowsById.Count;
            }
        }

        /// <summary>
        /// Resolves the field's ESRI index through the element's fields; a null or empty name keeps
        /// the previous index, which starts at -1.
        /// </summary>
        public string SortFieldFogName
        {
            set
            {
                m_sortingFieldFogName = value;
                if (!string.IsNullOrEmpty(m_sortingFieldFogName))
                {
                    m_sortingFieldIndex = Element.Fields.FindESRIIndex(value);
                }
            }
        }

        public ICollection<string> IdCollection
        {
            get { return m_rowsById.Keys; }
        }

        #endregion

        #region Overrides of FogRowCollectionBase

        public override void Add(IFogRow row)
        {
            if (m_idFieldIndex < 0 || m_sortingFieldIndex < 0)
            {
                base.Add(row);
                return;
            }

            object v = row[m_idFieldIndex];
            var id = v == null ? null : v.ToString();
            // Rows with a null ID are kept in the base collection only and never appear in the ID
            // index.
            if (id == null)
            {
                base.Add(row);
                return;
            }
            var sortingValue = row[m_sortingFieldIndex] as IComparable;

            if (sortingValue == null)
            {
                throw new ArgumentException("Sorting value is null or is not IComparable");
            }
            
            SortedList<IComparable, IFogRow> rowSortedList;
            if (!m_rowsById.TryGetValue(id, out rowSortedList))
            {
                rowSortedList = new SortedList<IComparable, IFogRow>();
                m_rowsById[id] = rowSortedList;
            }

            // When a row with the same sort value already exists under this ID and that indexed
            // row is itself New, the incoming values are merged into it and the incoming row is
            // dropped. Otherwise the incoming row is marked New and registered, while the index
            // keeps pointing at the existing row.
            if (rowSortedList.ContainsKey(sortingValue))
            {
                if (rowSortedList[sortingValue].RowStatus == FogRowStatuses.New)
                {
                    UpdateExistingRowByNew(rowSortedList[sortingValue], row);
                    return;
                }

                row.RowStatus = FogRowStatuses.New;
                RegisterNewRow(row);
            }
            else
            {
                RegisterNewRow(row);
                rowSortedList[sortingValue] = row;
                row.RowValueChanged += OnRowValueChanged;
            }
        }

        public override void Remove(IFogRow row)
        {
            if (row.RowStatus == FogRowStatuses.Removed) //N.B.: row gets UNREGISTERED, if it initially had Removed status
            {
                object v = row[m_idFieldIndex];
                var id = v == null ? null : v.ToString();
                var sortingValue = row[m_sortingFieldIndex] as IComparable;

                if (sortingValue == null)
                {
                    throw new ArgumentException("Sorting value is null or is not IComparable");
                }

                SortedList<IComparable, IFogRow> rowSortedList;
                if (id != null && m_rowsById.TryGetValue(id, out rowSortedList))
                {
                    rowSortedList.Remove(sortingValue);
                    // Dropping an emptied list keeps UniqueIdCount equal to the number of IDs that
                    // still have rows.
                    if (rowSortedList.Count == 0)
                    {
                        m_rowsById.Remove(id);
                    }

                    row.RowValueChanged -= OnRowValueChanged;
                }
            }

            // base.Remove runs for every row whatever its status; only Removed rows leave the ID
            // index.
            base.Remove(row);
        }

        /// <summary>
        /// Removes each row filed under the ID. The indexer returns a live view, so a Removed row
        /// vanishes from it when removed and the position stays put, while any other row remains
        /// and the loop steps past it.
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
            // The copy gets the same sort field name so that its Add resolves the same sort index.
            IFogRowCollection r = new FogRowIdSortedListCollection(Element);
            ((FogRowIdSortedListCollection) r).SortFieldFogName = m_sortingFieldFogName;
            return r;
        }

        /// <summary>
        /// Reacts only to ID-field changes. The row is taken out of the old ID's list by its
        /// current sort value, dropping that list if it empties, and stored under the new ID,
        /// creating that list if needed, all inside an internal update session on the row.
        /// </summary>
        protected void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            if (valueIndex == m_idFieldIndex)
            {
                using (sender.CreateInternalUpdateSession())
                {
                    var newId = sender[valueIndex];
                    var sortingValue = (IComparable)(sender[m_sortingFieldIndex]);

                    SortedList<IComparable, IFogRow> sortedL;
                    if (m_rowsById.TryGetValue(previousValue.ToString(), out sortedL))
                    {
                        sortedL.Remove(sortingValue);
                        if (sortedL.Count == 0)
                        {
                            m_rowsById.Remove(previousValue.ToString());
                        }
                    }

                    if (!m_rowsById.TryGetValue(newId.ToString(), out sortedL))
                    {
                        sortedL = new SortedList<IComparable, IFogRow>();
                        m_rowsById[newId.ToString()] = sortedL;
                    }

                    sortedL[sortingValue] = sender;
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
