using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Implementation of <see cref="IFogRowCollection"/> with support of
    /// <see cref="IFogRowUniqueIdCollection"/> interface, because only
    /// one instance of row with the given unique id could exist in the method.
    /// It shouldn't take care of OID, because it could be null in some operations
    /// (for example, 'Find contact points' processor).
    /// </summary>
    public class FogUniqueIdRowCollection : FogRowCollectionBase, IFogRowUniqueIdCollection
    {
        /// <summary>
        /// Rows indexed by their unique ID
        /// </summary>
        private IDictionary<string, IFogRow> m_rowById = new Dictionary<string, IFogRow>();

        public FogUniqueIdRowCollection(IFogElement element) : base(element) { }

        #region Overrides

        /// <summary>
        /// <para>
        /// If the row status is <see cref="FogRowStatuses.New"/>, than only the
        /// first row with the given id will be accepted into the rows collection.
        /// If the row status is <see cref="FogRowStatuses.Persisted"/>, than
        /// updating the existing row
        /// with the given id will be automatically performed according to the
        /// row specific implementation.
        /// </para>
        /// <para>Overriden from base.</para>
        /// </summary>
        public override void Add(IFogRow row)
        {
            // don't need to update indexes, because there couldn't be more than
            // 1 row without specified hmdbid in the collection
            if (m_idFieldIndex < 0)
            {
                // Without an id field there is nothing to index, so the row goes to the base
                // collection only.
                base.Add(row);
                return;
            }

            object value = row[m_idFieldIndex];
            // A null id throws ArgumentNullException in the dictionary lookup below.
            string id = value == null ? null : value.ToString();

            IFogRow rowWithSameId;
            if (m_rowById.TryGetValue(id, out rowWithSameId))
            {
                // overwrite 'removed' row by a new row
                if (rowWithSameId.RowStatus == FogRowStatuses.Removed)
                {
                    // A row marked removed is replaced by the incoming row's data instead of
                    // keeping both.
                    UpdateExistingRowByNew(rowWithSameId, row);
                    return;
                }
                // influences nothing (other rows with requested id are already existing)
                else
                {
                    // A second live row with the same id is kept but marked Removed, so only one
                    // valid row exists per id.
                    row.RowStatus = FogRowStatuses.Removed;
                    RegisterNewRow(row);
                    return;
                }
            }

            // row with the given id isn't found - accept it
            RegisterNewRow(row);
            // Only the accepted row is indexed and watched for id changes.
            m_rowById[id] = row;

            row.RowValueChanged += OnRowValueChanged;
        }

        /// <summary>
        /// Removes the given row from the collection
        /// </summary>
        public override void Remove(IFogRow row)
        {
            // Only New rows are taken out of the id index; a persisted row stays there and still
            // answers lookups by its id.
            if (m_idFieldIndex >= 0 && row.RowStatus == FogRowStatuses.New)
            {
                object value = row[m_idFieldIndex];
                string id = value == null ? null : value.ToString();
                m_rowById.Remove(id);

                row.RowValueChanged -= OnRowValueChanged;
            }
            base.Remove(row);
        }

        /// <summary>
        /// Clears the collection
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_rowById.Clear();
        }
        #endregion

        #region Implementing IFogRowUniqueIdCollection
        /// <summary>
        /// Searches the row by its unique ID
        /// </summary>
        /// <returns>Null if there is no row with the given id. Otherwise row with
        /// the given id.</returns>
        public IFogRow this[string id]
        {
            get
            {
                IFogRow row = null;
                // A null id gives null instead of throwing.
                if (id != null)
                    m_rowById.TryGetValue(id, out row);
                return row;
            }
        }

        /// <summary>
        /// True if a row with the given id exists in the collection
        /// and is not removed.
        /// </summary>
        public bool ValidRowExists(string id)
        {
            IFogRow row = this[id];
            return row != null && row.RowStatus != FogRowStatuses.Removed;
        }

        #endregion

        /// <summary>
        /// Copying support
        /// </summary>
        protected override IFogRowCollection MakeNewCollection()
        {
            return new FogUniqueIdRowCollection(Element);
        }

        /// <summary>
        /// For handle hmdbid change
        /// </summary>
        protected void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            // Keeps the index in step when a row's id changes; a null old or new id throws here.
            if (valueIndex == m_idFieldIndex)
            {
                object newValue;
                // ReSharper disable UnusedVariable
                using (IDisposable sess = sender.CreateInternalUpdateSession())
                    // ReSharper restore UnusedVariable
                {
                    newValue = sender[valueIndex];
                    // The internal session mutes further change events while the index is
                    // re-keyed.
                    IFogRow current;
                    if (m_rowById.TryGetValue(previousValue.ToString(), out current) && current == sender)
                        m_rowById.Remove(previousValue.ToString());
                    if (!m_rowById.ContainsKey(newValue.ToString()))
                        m_rowById[newValue.ToString()] = sender;
                }
            }
        }

        /// <summary>
        /// Disposes the instance
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Any later Add or lookup throws, because the index is gone.
            m_rowById = null;
        }
    }
}
