/*
 * Keeps row providers indexed by the text form of their id field, so they can be looked up,
 * checked and renamed by id. It also turns id changes and deletions of stored rows into foreign
 * reference updates. Registration adds each provider to the index and rejects a second provider
 * with the same id, and removal takes it out again. During an update pass, UpdateRowAction and
 * DeleteRowAction collect old and new ids from the stored rows, and PostUpdateAction applies them
 * all at once and starts a fresh batch. Id edits reach the index through OnRowValueChanged, which
 * re-keys the entry and raises ItemRenamed.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.Objects.Row;
using FOG.Common.Properties;

namespace FOG.Project
{
    public class FogUniqueIdRowProviderCollection<T> : SimpleRowProviderCollection<T>, IFogRowUniqueIdProviderCollection<T>
        where T : IFogRowProvider
    {
        #region Fields

        /// <summary>
        /// Index from id text to provider; its keys must match each provider's current id field
        /// value, which OnRename maintains after edits.
        /// </summary>
        protected IDictionary<string, T> m_rowProviderByStringId = new Dictionary<string, T>();
        /// <summary>
        /// Collects id changes and deletions during one update pass; it is replaced by a new, empty
        /// instance after each PostUpdateAction.
        /// </summary>
        private Structure.ForeignReferencesUpdater<string> m_foreignReferencesUpdater;

        #endregion

        protected override void RegisterNewRowAction(T rowProvider)
        {
            base.RegisterNewRowAction(rowProvider);
            string stringId = GetId(rowProvider);
            try
            {
                // Dictionary.Add throws ArgumentException when the key is already present, and
                // that is reported below as a not-unique id naming the id and the element's
                // database name.
                m_rowProviderByStringId.Add(stringId, rowProvider);
            }
            catch (ArgumentException ex)
            {
                throw new Objects.Row.NotUniqueIdException(
                    string.Format(Resources.NOT_UNIQUE_ITEM_IS_FOUND_TEMPLATE, stringId, Element.DBName), 
                    ex);
            }
        }

        protected override void RemoveCreatedRowProviderAction(T rowProvider)
        {
            base.RemoveCreatedRowProviderAction(rowProvider);
            // A negative index means no id field is known, so no id is read and the index is left
            // unchanged.
            if (m_idFieldIndex >= 0)
            {
                m_rowProviderByStringId.Remove(GetId(rowProvider));
            }
        }

        protected override void UpdateRowAction(IRow row, T fogRow)
        {
            base.UpdateRowAction(row, fogRow);
            // Reads the id as stored in the geodatabase row, before this pass's change, to compare
            // it with the provider's current id; a null stored value becomes a null string.
            var val = GdbUtils.GetRowValue(row, Element.Fields.FindESRIIndex(m_idFieldName));
            var valStr = val == null ? null : val.ToString();
            string newValue = GetId(fogRow);
            // Only a real change is recorded: stored A1 with current A2 records the pair A1 to A2,
            // while equal values record nothing.
            if (valStr != newValue)
            {
                m_foreignReferencesUpdater.AddNewValue(valStr, newValue);
            }
        }

        protected override void DeleteRowAction(IRow row)
        {
            base.DeleteRowAction(row);
            var val = GdbUtils.GetRowValue(row, Element.Fields.FindESRIIndex(m_idFieldName));
            var valStr = val == null ? null : val.ToString();
            // Records the stored id so that references to the deleted row can be handled when the
            // pass ends.
            m_foreignReferencesUpdater.AddDeletedValue(valStr);
        }

        protected override void PostUpdateAction()
        {
            base.PostUpdateAction();
            // Applies every change collected since the last pass, then swaps in a fresh updater so
            // the same pairs are not applied again in the next pass.
            m_foreignReferencesUpdater.UpdateReferences();
            m_foreignReferencesUpdater = new ForeignReferencesUpdater<string>(Element);
        }

        protected override void OnRowValueChanged(IFogRow sender, int valueIndex, object previousValue)
        {
            base.OnRowValueChanged(sender, valueIndex, previousValue);
            // Only edits to the id field affect the index; the new id is read back from the sender
            // after the change.
            if (valueIndex != m_idFieldIndex)
            {
                return;
            }
            OnRename(previousValue.ToString(), sender.ID);
        }

        #region IFogUniqueIdRowProviderCollection<T> Members

        public override void Clear()
        {
            base.Clear();
            m_rowProviderByStringId.Clear();
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when the id is not indexed,
        /// instead of throwing.
        /// </summary>
        public T GetById(string id)
        {
            T result;
            m_rowProviderByStringId.TryGetValue(id, out result);
            return result;
        }

        public bool ContainsId(string id)
        {
            return m_rowProviderByStringId.ContainsKey(id);
        }

        public void Rename(string oldName, string newName)
        {
            // The indexer throws KeyNotFoundException when oldName is unknown, before any check or
            // write.
            var rowProvider = m_rowProviderByStringId[oldName];
            // Renaming to the same name is allowed; renaming onto an id that another provider
            // holds is rejected before the row is touched.
            if (oldName != newName && m_rowProviderByStringId.ContainsKey(newName))
            {
                throw new ArgumentException();
            }
            // Only the row value is set here; the dictionary is re-keyed only by OnRename, which
            // OnRowValueChanged calls for changes to the id field.
            rowProvider.Row[m_idFieldIndex] = newName;
        }

        /// <summary>
        /// Raised after the index is re-keyed; its arguments are
        /// RowProviderItemRenameEventArgs&lt;T&gt; with the provider and its previous id, so
        /// handlers must cast them.
        /// </summary>
        public event EventHandler ItemRenamed;

        private void OnRename(string oldName, string newName)
        {
            // A same-name change leaves the index untouched and raises no event.
            if (oldName == newName)
            {
                return;
            }
            if (m_rowProviderByStringId.ContainsKey(newName))
            {
                throw new ArgumentException();
            }
            var existing = m_rowProviderByStringId[oldName];
            // Remove followed by Add moves the provider under its new key; the duplicate check
            // above keeps Add from throwing.
            m_rowProviderByStringId.Remove(oldName);
            m_rowProviderByStringId.Add(newName, existing);
            OnItemRenamed(existing, oldName);
        }

        protected void OnItemRenamed(T rowProvider, string oldId)
        {
            // Copying the delegate to a local means the null check and the call see the same
            // handlers, even if one unsubscribes in between.
            var eh = ItemRenamed;
            if (eh != null)
            {
                eh(this, new RowProviderItemRenameEventArgs<T> { Item = rowProvider, OldId = oldId });
            }

        }

        /// <summary>
        /// Its arguments are RowProviderItemCopiedEventArgs&lt;T&gt;, which hold only the old and
        /// new ids and no provider.
        /// </summary>
        public event EventHandler ItemCopied;

        protected void OnItemCopied(string oldId, string newId)
        {
            var eh = ItemCopied;
            if (eh != null)
            {
                eh(this, new RowProviderItemCopiedEventArgs<T> { NewId = newId, OldId = oldId });
            }
        }

        public IEnumerable<IDistinguishable> AsDistinguishable()
        {
            // Yields each provider's row lazily, in list order.
            foreach (var item in m_rowProviderList)
            {
                yield return item.Row;
            }
        }
        #endregion

        #region Inner

        protected string GetId(T rowProvider)
        {
            // Reads the id field by index and takes its text form, the same form used for every
            // index key.
            return rowProvider.Row.GetValue(m_idFieldIndex).ToString();
        }

        protected override IFogRowProviderCollection<T> MakeNewCollection()
        {
            // Creates an empty collection of the same kind over the same element.
            return new FogUniqueIdRowProviderCollection<T>(Element);
        }

        #endregion

        public FogUniqueIdRowProviderCollection(IFogElement element) : base(element)
        {
            // The first pass's updater is created here; PostUpdateAction replaces it after each
            // pass.
            m_foreignReferencesUpdater = new ForeignReferencesUpdater<string>(Element);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The index is released after the base has disposed its own state.
            m_rowProviderByStringId = null;
        }
    }
}
