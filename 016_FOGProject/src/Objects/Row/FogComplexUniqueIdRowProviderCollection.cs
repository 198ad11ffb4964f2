/*
 * Keeps the row providers of one element indexed by a composite unique id, alongside the base
 * collection's list, and tracks changes to those ids. The id logic comes from an injected
 * IFogElementUniqueRowIdProvider, which builds ids from ESRI rows or FOG rows and tells which
 * value indexes belong to the id. During a save, UpdateRowAction and DeleteRowAction record
 * renamed and deleted ids in a ForeignReferencesUpdater, and PostUpdateAction pushes them out and
 * starts a fresh updater. Edits made in memory reach OnRowValueChanged, which rekeys the
 * dictionary and raises ItemRenamed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.Objects.Row
{
    public class FogComplexUniqueIdRowProviderCollection<TRowId, TRow> : SimpleRowProviderCollection<TRow> where TRowId : IFogUniqueRowId where TRow : IFogRowProvider
    {
        /// <summary>
        /// Id index that must stay in step with the base list, so each add, remove and clear in
        /// this class touches both.
        /// </summary>
        protected IDictionary<TRowId, TRow> m_rowProviderById = new Dictionary<TRowId, TRow>();

        private IFogElementUniqueRowIdProvider<TRowId> RowIdProvider { get; set; }

        /// <summary>
        /// Collects old-to-new and deleted ids during one update pass; it is replaced after each
        /// PostUpdateAction so entries do not carry over to the next pass.
        /// </summary>
        private ForeignReferencesUpdater<TRowId> m_foreignReferencesUpdater;

        public FogComplexUniqueIdRowProviderCollection(IFogElement element, IFogElementUniqueRowIdProvider<TRowId> rowIdProvider) : base(element)
        {
            if (rowIdProvider == null) throw new ArgumentNullException("rowIdProvider");
            m_foreignReferencesUpdater = new ForeignReferencesUpdater<TRowId>(Element);
            RowIdProvider = rowIdProvider;
            // The provider is told which element it serves; MakeNewCollection passes this same
            // provider on, so copies of the collection share it.
            RowIdProvider.Element = element;
        }

        protected override void RegisterNewRowAction(TRow rowProvider)
        {
            base.RegisterNewRowAction(rowProvider);
            // Dictionary.Add throws if another provider already has the same id, so duplicate ids
            // are rejected on registration.
            m_rowProviderById.Add(GetId(rowProvider), rowProvider);
        }

        protected override void RemoveCreatedRowProviderAction(TRow rowProvider)
        {
            base.RemoveCreatedRowProviderAction(rowProvider);
            m_rowProviderById.Remove(GetId(rowProvider));
        }

        protected override void UpdateRowAction(IRow row, TRow fogRow)
        {
            base.UpdateRowAction(row, fogRow);
            // The stored row still carries the id as it is in the table, while the provider's row
            // carries the edited id; differing ids mean a rename that foreign references must
            // follow.
            var oldRowId = GetId(row);
            var newRowId = GetId(fogRow);
            if (!oldRowId.IsEqual(newRowId))
            {
                m_foreignReferencesUpdater.AddNewValue(oldRowId, newRowId);
            }
        }

        protected override void DeleteRowAction(IRow row)
        {
            base.DeleteRowAction(row);
            var oldRowId = GetId(row);
            m_foreignReferencesUpdater.AddDeletedValue(oldRowId);
        }

        protected override void PostUpdateAction()
        {
            base.PostUpdateAction();
            // Recorded renames and deletions are flushed first, then a new updater is created for
            // the next pass.
            m_foreignReferencesUpdater.UpdateReferences();
            m_foreignReferencesUpdater = new ForeignReferencesUpdater<TRowId>(Element);
        }

        protected override void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            base.OnRowValueChanged(sender, valueIndex, previousValue);
            // Changes to values outside the id are ignored here.
            if (IsNotIdChanged(valueIndex)) return;
            // The row already holds the new value, so the old id is requested from the provider
            // using the changed index and previousValue.
            var oldRowId = GetOldRowId(sender, valueIndex, previousValue);
            var newRowId = GetRowId(sender);
            OnRename(oldRowId, newRowId);
        }

        public override void Clear()
        {
            base.Clear();
            m_rowProviderById.Clear();
        }

        public TRow GetById(TRowId id)
        {
            TRow item;
            // A missing id gives default(TRow), which is null for reference types, instead of
            // throwing.
            m_rowProviderById.TryGetValue(id, out item);
            return item;
        }

        public bool ContainsId(TRowId id)
        {
            return m_rowProviderById.ContainsKey(id);
        }

        /// <summary>
        /// Throws KeyNotFoundException if oldName is unknown and ArgumentException if newName is
        /// held by another row. It only writes the id into the row; the dictionary itself is
        /// rekeyed only in OnRename.
        /// </summary>
        public void Rename(TRowId oldName, TRowId newName)
        {
            var rowProvider = m_rowProviderById[oldName];
            if (!oldName.Equals(newName) && m_rowProviderById.ContainsKey(newName))
                throw new ArgumentException();
            RowIdProvider.ApplyId(rowProvider.Row, newName);
        }

        private void OnRename(TRowId oldName, TRowId newName)
        {
            // Equal ids mean no rename; otherwise the entry moves to the new key, refusing a key
            // already in use, before ItemRenamed fires with the old id.
            if (oldName.Equals(newName)) return;

            if (m_rowProviderById.ContainsKey(newName))
                throw new ArgumentException();
            var row = m_rowProviderById[oldName];
            m_rowProviderById.Remove(oldName);
            m_rowProviderById.Add(newName, row);
            OnItemRenamed(row, oldName);
        }

        public event EventHandler ItemRenamed;

        protected void OnItemRenamed(TRow rowProvider, TRowId oldId)
        {
            var handler = ItemRenamed;
            if (handler != null)
                handler(this, new RowProviderItemRenameEventArgs<TRowId, TRow>
                {
                    Item = rowProvider,
                    OldId = oldId
                });
        }

        public IEnumerable<IDistinguishable> AsDistinguishable()
        {
            // Yields the FOG rows, not the providers, from the base list; the cast fails during
            // enumeration if a row is not IDistinguishable.
            return m_rowProviderList.Select(item => item.Row).Cast<IDistinguishable>();
        }

        /// <summary>
        /// IRow extends IRowBuffer in ArcObjects, so this call uses the buffer overload of
        /// CreateRowId.
        /// </summary>
        private TRowId GetId(IRow row)
        {
            return RowIdProvider.CreateRowId(row);
        }

        private TRowId GetId(TRow rowProvider)
        {
            return GetRowId(rowProvider.Row);
        }

        private TRowId GetRowId(IFogRow row)
        {
            return RowIdProvider.CreateRowId(row);
        }

        private TRowId GetOldRowId(IFogRow row, int valueIndex, object previousValue)
        {
            return RowIdProvider.CreateOldRowId(row, valueIndex, previousValue);
        }

        private bool IsNotIdChanged(int valueIndex)
        {
            return RowIdProvider.IsNotIdChanged(valueIndex);
        }

        protected override IFogRowProviderCollection<TRow> MakeNewCollection()
        {
            return new FogComplexUniqueIdRowProviderCollection<TRowId, TRow>(Element, RowIdProvider);
        }

        public override void Dispose()
        {
            base.Dispose();
            m_rowProviderById = null;
        }
    }
}
