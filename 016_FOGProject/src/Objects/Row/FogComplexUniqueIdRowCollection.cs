/*
 * Adds a second lookup to the base row collection, keyed by a composite id that a provider builds
 * from each row's values. Add, Remove and Clear keep this id map in step with the base list and
 * object id map. The collection subscribes to value changes of each row it maps, so the map
 * follows edits to key fields. A row marked ToDelete can be revived by adding a row with the same
 * id.
 */
using FOG.Interfaces;
using System;
using System.Collections.Generic;

namespace FOG.Project.Objects.Row
{
    public class FogComplexUniqueIdRowCollection<TRowId> : FogRowCollectionBase where TRowId : class, IFogUniqueRowId
    {
        /// <summary>
        /// Maps each composite id to the first row registered under it. Rows added later with an id
        /// already in use are not mapped.
        /// </summary>
        private IDictionary<TRowId, IFogRow> m_rowById = new Dictionary<TRowId, IFogRow>();

        public FogComplexUniqueIdRowCollection(IFogElement element, IFogElementUniqueRowIdProvider<TRowId> rowIdProvider)
            : base(element)
        {
            if (rowIdProvider == null)
                throw new ArgumentNullException("rowIdProvider");

            RowIdProvider = rowIdProvider;
            // The provider is bound to this element. Clones reuse the same provider and bind it to
            // the same element again.
            RowIdProvider.Element = element;
        }

        private IFogElementUniqueRowIdProvider<TRowId> RowIdProvider
        {
            get;
            set;
        }

        public override void Add(IFogRow row)
        {
            TRowId id = RowIdProvider.CreateRowId(row);
            IFogRow rowById;
            if (m_rowById.TryGetValue(id, out rowById))
            {
                // A new row with the id of a row pending deletion turns that row into an update,
                // as in the base class.
                if (rowById.RowStatus == FogRowStatuses.ToDelete)
                {
                    UpdateExistingRowByNew(rowById, row);
                }
                else
                {
                    // A duplicate of a live row is still listed, but it is marked ToDelete and is
                    // neither mapped by id nor watched for changes.
                    row.RowStatus = FogRowStatuses.ToDelete;
                    RegisterNewRow(row);
                }
            }
            else
            {
                RegisterNewRow(row);
                m_rowById[id] = row;
                row.RowValueChanged += OnRowValueChanged;
            }
        }

        public override void Remove(IFogRow row)
        {
            // Only ToInsert rows leave the id map. Rows marked ToDelete stay mapped so that a
            // later Add with the same id can revive them.
            if (row.RowStatus == FogRowStatuses.ToInsert)
            {
                TRowId id = RowIdProvider.CreateRowId(row);
                m_rowById.Remove(id);
                row.RowValueChanged -= OnRowValueChanged;
            }
            base.Remove(row);
        }

        public override void Clear()
        {
            base.Clear();
            m_rowById.Clear();
        }

        /// <summary>
        /// Not thread-safe
        /// </summary>
        public IFogRow this[TRowId id]
        {
            get
            {
                IFogRow res = null;
                // A null id gives null rather than a lookup error.
                if (id != null)
                    m_rowById.TryGetValue(id, out res);
                return res;
            }
        }

        public bool ValidRowExists(TRowId id)
        {
            IFogRow row = this[id];
            // A row pending deletion counts as absent.
            return row != null && row.RowStatus != FogRowStatuses.ToDelete;
        }

        protected override IFogRowCollection MakeNewCollection()
        {
            return new FogComplexUniqueIdRowCollection<TRowId>(Element, RowIdProvider);
        }

        protected void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            // Changes to values outside the key leave the map as it is.
            if (RowIdProvider.IsNotIdChanged(valueIndex))
                return;

            // The key map is changed inside the row's internal update session. The old key is
            // rebuilt from the previous value; the row's entry moves to its current key unless another row holds it.
            using (sender.CreateInternalUpdateSession())
            {
                TRowId oldId = RowIdProvider.CreateOldRowId(sender, valueIndex, previousValue);
                TRowId newId = RowIdProvider.CreateRowId(sender);
                IFogRow current;
                // The old entry is removed only if it still points to this row, so a different row
                // holding that key stays mapped.
                if (m_rowById.TryGetValue(oldId, out current) && current == sender)
                    m_rowById.Remove(oldId);
                if (!m_rowById.ContainsKey(newId))
                    m_rowById[newId] = sender;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            m_rowById = null;
        }
    }
}
