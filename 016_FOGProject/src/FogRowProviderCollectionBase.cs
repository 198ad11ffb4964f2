/*
 * Keeps an in-memory set of row providers for one element, tracks each row's edit status, and
 * writes pending deletes, updates and inserts back to the element's geodatabase table. Two lists
 * are kept in step: m_rowProviderList holds every provider, including ones marked deleted, and
 * m_visualizationDataSource is a binding list for the UI that leaves deleted rows out. Changes
 * made through the public methods are pushed to the binding list under the
 * IsSynchronizingWithObservable guard. Adds and deletes made directly on the binding list are
 * mirrored back through its events. Subclasses supply OID lookup, query building and the per-row
 * table hooks used by ApplyAllRows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.Row;
using FOG.Project.Objects.RowDataset;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project
{
    public abstract class FogRowProviderCollectionBase<T> : IFogRowProviderCollection<T> where T:IFogRowProvider
    {
        /// <summary>
        /// Binding list shown to the UI. It can be shorter than m_rowProviderList, because
        /// providers whose status is rsDeleted are never added to it, so its indexes need not match
        /// the master list.
        /// </summary>
        protected DataSourceForVisualization m_visualizationDataSource;

        /// <summary>
        /// Master list of every provider, including those marked rsDeleted that are still waiting
        /// for ApplyAllRows; the indexer, Count and enumeration all read this list.
        /// </summary>
        protected IList<T> m_rowProviderList;
        /// <summary>
        /// ESRI field index resolved from m_idFieldName by the IdFieldFogName setter;
        /// SimpleRowProviderCollection skips OID bookkeeping when it is negative.
        /// </summary>
        protected int m_idFieldIndex;
        protected string m_idFieldName;

        #region Inner types

        /// <summary>
        /// Binding list that adds a ListChanging event, raised before an item is deleted, and lets
        /// BeginInit/EndInit silence all notifications during bulk changes.
        /// </summary>
        protected class DataSourceForVisualization : ExtendedBindingList<T>, ISupportInitialize
        {
            /// <summary>
            /// ListChanging is raised before the base removal so that handlers can still read the
            /// item at index; after base.RemoveItem that slot holds the next item.
            /// </summary>
            protected override void RemoveItem (int index)
            {
                OnListChanging (ListChangedType.ItemDeleted, index);
                base.RemoveItem (index);
            }

            private bool IsExternalInitialization { get; set; }

            #region ISupportInitialize Members

            public void BeginInit ()
            {
                IsExternalInitialization = true;
            }

            /// <summary>
            /// Clears the suppression flag first, otherwise the Reset raised next would itself be
            /// swallowed by OnListChanged.
            /// </summary>
            public void EndInit ()
            {
                IsExternalInitialization = false;
                RaiseOnListChangedReset ();
            }

            #endregion

            public event ListChangedEventHandler ListChanging;

            /// <summary>
            /// While BeginInit is in effect every change notification is dropped; EndInit makes up
            /// for this with one Reset.
            /// </summary>
            protected override void OnListChanged (ListChangedEventArgs e)
            {
                if (IsExternalInitialization)
                {
                    return;
                }

                base.OnListChanged (e);
            }

            protected void OnListChanging (ListChangedType changeType, int newIndex)
            {
                if (IsExternalInitialization)
                {
                    return;
                }

                if (ListChanging != null)
                {
                    ListChanging (this, new ListChangedEventArgs (changeType, newIndex));
                }
            }

            /// <summary>
            /// Reset tells bound controls to re-read the whole list; index 0 is only a placeholder
            /// for that change type.
            /// </summary>
            public void RaiseOnListChangedReset ()
            {
                OnListChanged (new ListChangedEventArgs (ListChangedType.Reset, 0));
            }

            public void RaiseOnListChangedChanged (int index)
            {
                OnListChanged (new ListChangedEventArgs (ListChangedType.ItemChanged, index));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Both binding-list handlers are attached here and only detached in Dispose.
        /// </summary>
        protected FogRowProviderCollectionBase()
        {
            m_rowProviderList = new List<T> ();
            m_visualizationDataSource = new DataSourceForVisualization ();
            m_visualizationDataSource.ListChanged += OnDataSourceListChanged;
            m_visualizationDataSource.ListChanging += OnDataSourceListChanging;
        }
        #endregion

        #region Event handlers configuration
        protected abstract void RegisterNewRowAction (T rowProvider);
        #endregion

        #region abstract methods
        protected abstract IFogRowProviderCollection<T> MakeNewCollection ();
        #endregion

        #region Event handlers
        /// <summary>
        /// Mirrors a delete made on the binding list into the master list. Because it runs before
        /// the item leaves the binding list, e.NewIndex still points at the item being removed.
        /// </summary>
        private void OnDataSourceListChanging (object sender, ListChangedEventArgs e)
        {
            if (IsSynchronizingWithObservable)
            {
                return;
            }

            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                RemoveUnsynchronized (m_visualizationDataSource [e.NewIndex]);
            }
        }

        /// <summary>
        /// Mirrors an add made on the binding list, for example a new row in a grid, by inserting
        /// the same item at the same index through the subclass. Exceptions are shown in a message
        /// box and not rethrown, so the binding list keeps the item either way.
        /// </summary>
        private void OnDataSourceListChanged (object sender, ListChangedEventArgs e)
        {
            if (IsSynchronizingWithObservable)
            {
                return;
            }

            try
            {
                if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    var itemAdded = m_visualizationDataSource [e.NewIndex];
                    InsertUnsynchronized (e.NewIndex, itemAdded);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage (null, ex.ToString ());
            }
        }

        /// <summary>
        /// True while this class is writing to the binding list itself; the two handlers above
        /// check it so that those writes are not mirrored back into the master list a second time.
        /// </summary>
        private bool IsSynchronizingWithObservable { get; set; }
        #endregion

        #region Synchronizing with observable collection
        /// <summary>
        /// Each provider added to the master list is subscribed here and unsubscribed when it
        /// leaves, so only providers held in the list report value changes.
        /// </summary>
        protected void SubscribeToChangedEvent (T rowProvider)
        {
            rowProvider.Row.RowValueChanged += Row_RowValueChanged;
        }

        protected void UnsubscribeFromChangedEvent (T rowProvider)
        {
            rowProvider.Row.RowValueChanged -= Row_RowValueChanged;
        }

        /// <summary>
        /// Reacts to a value change in any subscribed row. It finds the row's position in the
        /// binding list by a linear scan, refreshes the bindings, then calls the OnRowValueChanged
        /// hook and raises ItemChanged. changedItem is default(T) when the row is not shown, for
        /// example when it is marked deleted.
        /// </summary>
        private void Row_RowValueChanged (IFogRow sender, int valueIndex, object previousValue)
        {
            var fogField = sender.Element.Fields [valueIndex];
            var observableIndex = GetObservableIndexForRow (sender);

            T changedItem = observableIndex < 0 ?  default (T) : m_visualizationDataSource[observableIndex];
            if (fogField == null || fogField.InternalName == sender.Element.Fields.IDFieldName)
            {
                m_visualizationDataSource.ResetBindings ();
            }
            else if (observableIndex >= 0)
            {
                m_visualizationDataSource.ResetBindings ();
            }

            OnRowValueChanged (sender, valueIndex, previousValue);
            OnItemChanged (changedItem);
        }

        /// <summary>
        /// Compares by reference to the row object and returns -1 when no shown provider wraps it.
        /// </summary>
        private int GetObservableIndexForRow (IFogRow row)
        {
            for (int idx = 0; idx < m_visualizationDataSource.Count; idx++)
            {
                if (m_visualizationDataSource [idx].Row == row)
                {
                    return idx;
                }
            }

            return -1;
        }

        /// <summary>
        /// Hook for subclasses, called after the binding list has been refreshed and before
        /// ItemChanged is raised.
        /// </summary>
        protected virtual void OnRowValueChanged (IFogRow sender, int valueIndex, object previousValue)
        {
        }
        #endregion

        #region Updating
        /// <summary>
        /// Called when an added provider has the same OID as one already held. It is accepted only
        /// if the held one is marked deleted: that provider is revived by copying the new row's
        /// values into it, marked rsModified so that ApplyAllRows updates the table row, and shown
        /// again. The new provider object itself is not stored.
        /// </summary>
        protected void UpdateExistingRowByNew (T existingRowProvider, T newRowProvider)
        {
            if (existingRowProvider.Row.RowStatus == FogRowStatuses.rsDeleted)
            {
                existingRowProvider.Row.FromFogRow (newRowProvider.Row);
                existingRowProvider.Row.RowStatus = FogRowStatuses.rsModified;
                AddRowProviderToObservableList (existingRowProvider);
            }
            else
            {
                throw new ArgumentException ("There is a row with the same oid in collection");
            }
        }

        protected void RegisterNewRow (T rowProvider)
        {
            RegisterNewRowSilent (rowProvider);
        }

        /// <summary>
        /// Adds to the master list and lets the subclass register the provider (for example in its
        /// OID map) without touching the binding list; ReplaceItems depends on this.
        /// </summary>
        private void RegisterNewRowSilent (T rowProvider)
        {
            AddRowProviderToList (rowProvider);
            RegisterNewRowAction (rowProvider);
        }

        /// <summary>
        /// Same as RegisterNewRow, but places the provider at insertPosition in the master list.
        /// </summary>
        protected void RegisterNewRow (T rowProvider, int insertPosition)
        {
            InsertRowProviderToList (insertPosition, rowProvider);
            RegisterNewRowAction (rowProvider);
        }
        #endregion

        #region Collection manipulation
        protected void AddRowProviderToList (T rowProvider)
        {
            m_rowProviderList.Add (rowProvider);
            SubscribeToChangedEvent (rowProvider);
        }

        private void RemoveRowProviderFromList (T rowProvider)
        {
            m_rowProviderList.Remove (rowProvider);
            UnsubscribeFromChangedEvent (rowProvider);
        }

        protected void InsertRowProviderToList (int position, T rowProvider)
        {
            m_rowProviderList.Insert (position, rowProvider);
            SubscribeToChangedEvent (rowProvider);
        }
        #endregion

        #region IFogRowProviderCollection<T> Members

        public IFogElement Element { get; protected set; }

        /// <summary>
        /// Copies providers one by one into a fresh subclass collection through Add, so the copy
        /// applies its own OID and status rules; rows marked deleted are copied but not shown in
        /// the copy's binding list.
        /// </summary>
        public IFogRowProviderCollection<T> Clone (bool shallowClone)
        {
            var result = MakeNewCollection ();
            for (int i = 0; i < m_rowProviderList.Count; i++)
            {
                result.Add (this [i]);
            }

            return result;
        }

        public abstract IQueryFilter MakeStandardQuery ();

        /// <summary>
        /// Adds to the master list through the subclass first; if that throws, for example on a
        /// duplicate OID, the binding list is left unchanged.
        /// </summary>
        public virtual void Add (T row)
        {
            AddUnsynchronized (row);
            AddRowProviderToObservableList (row);
        }

        protected abstract void AddUnsynchronized (T rowProvider);

        /// <summary>
        /// Returns null on success and then shows the row. On failure it returns the subclass's
        /// exception binding and the row is not shown.
        /// </summary>
        public IFogRowProviderLoadingExceptionBinding AddRemovingIfFailed (T row)
        {
            var ex = AddUnsynchronizedRemovingIfFailed (row);
            if (ex == null)
            {
                AddRowProviderToObservableList (row);
            }
            return ex;
        }

        protected abstract IFogRowProviderLoadingExceptionBinding
            AddUnsynchronizedRemovingIfFailed (T rowProvider);

        /// <summary>
        /// A provider marked rsDeleted is never shown. The guard flag is reset in finally so that a
        /// failing Add cannot leave mirroring switched off.
        /// </summary>
        private void AddRowProviderToObservableList (T rowProvider)
        {
            IsSynchronizingWithObservable = true;
            try
            {
                if (rowProvider.Row.RowStatus != FogRowStatuses.rsDeleted)
                {
                    m_visualizationDataSource.Add (rowProvider);
                }
            }
            finally
            {
                IsSynchronizingWithObservable = false;
            }
        }

        private void InsertRowProviderToObservableList (int position, T rowProvider)
        {
            IsSynchronizingWithObservable = true;
            try
            {
                if (rowProvider.Row.RowStatus != FogRowStatuses.rsDeleted)
                {
                    m_visualizationDataSource.Insert (position, rowProvider);
                }
            }
            finally
            {
                IsSynchronizingWithObservable = false;
            }
        }

        private void RemoveRowProviderFromObservableList (T rowProvider)
        {
            IsSynchronizingWithObservable = true;
            try
            {
                m_visualizationDataSource.Remove (rowProvider);
            }
            finally
            {
                IsSynchronizingWithObservable = false;
            }
        }

        /// <summary>
        /// The binding list can be shorter than the master list, so a position past its end appends
        /// instead. For example, with 5 providers of which 2 are deleted, Insert(4, p) goes to
        /// index 4 of the master list but is appended at index 3 of the 3-item binding list.
        /// </summary>
        public void Insert (int position, T rowProvider)
        {
            InsertUnsynchronized (position, rowProvider);
            if (position >= m_visualizationDataSource.Count)
            {
                AddRowProviderToObservableList (rowProvider);
            }
            else
            {
                InsertRowProviderToObservableList (position, rowProvider);
            }
        }

        protected abstract void InsertUnsynchronized (int position, T rowProvider);

        /// <summary>
        /// Removes the provider from the binding list even when it stays in the master list as
        /// rsDeleted, and raises ItemRemoved. RemoveAll and Clear do not raise this event.
        /// </summary>
        public void Remove (T rowProvider)
        {
            RemoveUnsynchronized (rowProvider);
            RemoveRowProviderFromObservableList (rowProvider);
            OnItemRemoved (rowProvider);
        }

        /// <summary>
        /// Works on a copy, because RemoveUnsynchronized removes new rows from m_rowProviderList
        /// while the loop runs. The binding list is then emptied with notifications held back,
        /// giving one Reset followed by AllItemsRemoved.
        /// </summary>
        public void RemoveAll ()
        {
            var listCopy = new List<T> (m_rowProviderList);
            foreach (var rowProvider in listCopy)
            {
                RemoveUnsynchronized (rowProvider);
            }
            ClearVisualizationDataSource ();
            OnAllItemsRemoved ();
        }

        /// <summary>
        /// A row with status rsNew has never been written to the table, so it is dropped from the
        /// lists straight away. Any other row is only marked rsDeleted and stays in the master list
        /// until ApplyAllRows deletes it from the table.
        /// </summary>
        private void RemoveUnsynchronized (T rowProvider)
        {
            if (rowProvider.Row.RowStatus == FogRowStatuses.rsNew)
            {
                RemoveItemFromCollectionLists (rowProvider);
            }
            else
            {
                rowProvider.Row.RowStatus = FogRowStatuses.rsDeleted;
            }
        }

        private void RemoveItemFromCollectionLists (T rowProvider)
        {
            RemoveRowProviderFromList (rowProvider);
            RemoveCreatedRowProviderAction (rowProvider);
        }

        protected abstract void RemoveCreatedRowProviderAction (T rowProvider);

        public T this [int index]
        {
            get { return m_rowProviderList[index]; }
        }

        /// <summary>
        /// Unlike RemoveAll, this marks nothing as deleted, so cleared rows leave no pending work
        /// for ApplyAllRows. Handlers are detached before the list is emptied so that no row keeps
        /// a reference to this collection.
        /// </summary>
        public virtual void Clear ()
        {
            foreach (var rowProvider in m_rowProviderList)
            {
                UnsubscribeFromChangedEvent (rowProvider);
            }
            m_rowProviderList.Clear ();
            ClearVisualizationDataSource ();
        }

        private void ClearVisualizationDataSource ()
        {
            m_visualizationDataSource.BeginInit ();
            try
            {
                m_visualizationDataSource.Clear ();
            }
            finally
            {
                m_visualizationDataSource.EndInit ();
            }
        }

        /// <summary>
        /// Matches are collected first because removal changes m_rowProviderList. They are dropped
        /// without being marked deleted, and the replacements are registered without being added to
        /// the binding list; only one Reset notification is raised at the end.
        /// </summary>
        public virtual void ReplaceItems (Predicate<T> selector, IEnumerable<T> replacementItems)
        {
            IList<T> targetItems = new List<T> ();
            foreach (var rowProvider in m_rowProviderList)
            {
                if (selector (rowProvider))
                {
                    targetItems.Add (rowProvider);
                }
            }

            foreach (var targetItem in targetItems)
            {
                RemoveItemFromCollectionLists (targetItem);
            }

            foreach (var item in replacementItems)
            {
                RegisterNewRowSilent (item);
            }

            m_visualizationDataSource.RaiseOnListChangedReset ();
        }

        public abstract T GetByOID (int oid);

        public int Count
        {
            get { return m_rowProviderList.Count; }
        }

        #endregion

        #region internal methods
        /// <summary>
        /// Builds a temporary subclass collection holding the providers whose status equals status.
        /// Adding to it subscribes the same provider objects again, so callers should Dispose it to
        /// detach those handlers.
        /// </summary>
        public IFogRowProviderCollection<T> CollectRowsOfStatus(FogRowStatuses status)
        {
            IFogRowProviderCollection<T> result = MakeNewCollection ();
            foreach (var rowProvider in this)
            {
                if (rowProvider.Row.RowStatus == status)
                {
                    result.Add (rowProvider);
                }
            }

            return result;
        }

        /// <summary>
        /// The setter resolves the index through Element.Fields, so Element must be set first. A
        /// null or empty name leaves m_idFieldIndex at its previous value, which is 0 when it was
        /// never set.
        /// </summary>
        public string IdFieldFogName
        {
            get { return m_idFieldName; }
            set
            {
                m_idFieldName = value;
                if (!string.IsNullOrEmpty (m_idFieldName))
                {
                    m_idFieldIndex = Element.Fields.FindESRIIndex (m_idFieldName);
                }
            }
        }

        #endregion

        #region Applying changes
        /// <summary>
        /// Writes pending changes in a fixed order: deletes, then updates, then PostUpdateAction,
        /// then inserts. Statuses for each phase are changed only after its cursor loop ends, so a
        /// failure leaves that phase's rows with their pending status while earlier phases stay
        /// written to the table.
        /// </summary>
        public void ApplyAllRows ()
        {
            var element = Element;

            IFogRowProviderCollection<T> rowProvidersForDelete = null;
            IFogRowProviderCollection<T> rowProvidersForUpdate = null;
            IFogRowProviderCollection<T> rowProvidersForInsertion = null;

            try
            {
                // MakeStandardQuery returns null when no deleted row has an OID, and then the
                // whole delete phase is skipped.
                rowProvidersForDelete = CollectRowsOfStatus (FogRowStatuses.rsDeleted);
                var standardQuery = rowProvidersForDelete.MakeStandardQuery ();
                if (standardQuery != null)
                {
                    using (var updateCursor = FOGCursor.MakeUpdateCursor (element.ESRITable, standardQuery))
                    {
                        foreach (var row in updateCursor.Rows)
                        {
                            DeleteRowAction (row);
                            updateCursor.DeleteCurrent ();
                        }
                    }

                    // Switching to rsNew makes Remove take the branch that drops the provider from
                    // the master list and the OID map, instead of marking it deleted again.
                    foreach (var rowProvider in rowProvidersForDelete)
                    {
                        rowProvider.Row.RowStatus = FogRowStatuses.rsNew;
                        Remove (rowProvider);
                    }
                }

                rowProvidersForUpdate = CollectRowsOfStatus (FogRowStatuses.rsModified);
                var updateQueryFilter = rowProvidersForUpdate.MakeStandardQuery ();
                if (updateQueryFilter != null)
                {
                    using (var updateCursor = FOGCursor.MakeUpdateCursor (element.ESRITable, updateQueryFilter))
                    {
                        foreach (var row in updateCursor.Rows)
                        {
                            // The cursor returns table rows, so each one is matched back to its
                            // provider through the update collection's OID lookup.
                            var rowProvider = rowProvidersForUpdate.GetByOID (row.OID);
                            UpdateRowAction (row, rowProvider);
                            rowProvider.Row.ToRowBuffer (row);
                            updateCursor.UpdateCurrent ();
                        }
                    }

                    foreach (var rowProvider in rowProvidersForUpdate)
                    {
                        rowProvider.Row.RowStatus = FogRowStatuses.rsNonEdited;
                    }
                }

                PostUpdateAction ();

                rowProvidersForInsertion = CollectRowsOfStatus (FogRowStatuses.rsNew);
                if (rowProvidersForInsertion.Count > 0)
                {
                    using (var featureCursor = FOGCursor.MakeInsertCursor(element.ESRITable))
                    {
                        foreach (var rowProvider in rowProvidersForInsertion)
                        {
                            var rowBuffer = element.ESRITable.CreateRowBuffer ();
                            rowProvider.Row.ToRowBuffer (rowBuffer);
                            // The OID assigned by the table is passed to the row so that it can be
                            // found by OID from now on.
                            var oid = featureCursor.InsertRow (rowBuffer);
                            rowProvider.Row.OnNewRowInserted (oid);
                        }
                    }

                    foreach (var rowProvider in rowProvidersForInsertion)
                    {
                        rowProvider.Row.RowStatus = FogRowStatuses.rsNonEdited;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as FogApplyRowsException. COM errors get an extra hint
                // about recalculating the spatial index, preceded by a line break for one specific
                // error code.
                string message =
                    string.Format (Common.Properties.Resources.FAILED_TO_INSERT_ROW_TO_TABLE,
                                   element.DBName,
                                   ex.Message);
                var comEx = ex as System.Runtime.InteropServices.COMException;
                if (comEx != null)
                {
                    if (comEx.ErrorCode == -2147216894)
                    {
                        message += Environment.NewLine;
                    }
                    message += Common.Properties.Resources.PLEASE_RECALCULATE_SPATIAL_INDEX;
                }

                throw new FogApplyRowsException (message, ex);
            }
            finally
            {
                (rowProvidersForDelete as FogRowProviderCollectionBase<T>)?.Dispose ();
                (rowProvidersForUpdate as FogRowProviderCollectionBase<T>)?.Dispose ();
                (rowProvidersForInsertion as FogRowProviderCollectionBase<T>)?.Dispose ();
            }
        }

        /// <summary>
        /// Called for each table row just before the delete cursor removes it.
        /// </summary>
        protected abstract void DeleteRowAction (IRow row);

        /// <summary>
        /// Called before the provider's values are written into the row buffer and the row is
        /// updated.
        /// </summary>
        protected abstract void UpdateRowAction (IRow row, T fogRow);

        /// <summary>
        /// Runs once per ApplyAllRows call, after the update phase and before inserts, even when
        /// there was nothing to update.
        /// </summary>
        protected abstract void PostUpdateAction ();

        /// <summary>
        /// True if any provider has pending work of any kind; an empty collection gives false.
        /// </summary>
        public bool CheckIfCollectionHasBeenUpdated ()
        {
            return this.Any (rowProvider => rowProvider.Row.RowStatus != FogRowStatuses.rsNonEdited);
        }

        #endregion

        /// <summary>
        /// Exposes only the shown providers, without those marked deleted; edits made through it
        /// flow back by way of the handlers above.
        /// </summary>
        public IBindingList DataSource
        {
            get { return m_visualizationDataSource; }
        }
        #region Events
        public event EventHandler ItemRemoved;

        protected void OnItemRemoved (T rowProvider)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved (this, new RowProviderItemDeleteEventArgs<T> { Item = rowProvider });
            }
        }

        public event EventHandler AllItemsRemoved;

        protected void OnAllItemsRemoved ()
        {
            if (AllItemsRemoved != null)
            {
                AllItemsRemoved (this, EventArgs.Empty);
            }
        }

        public event EventHandler ItemChanged;

        protected void OnItemChanged (T rowProvider)
        {
            if (ItemChanged != null)
            {
                ItemChanged (this, new RowProviderItemChangedEventArgs<T> { Item = rowProvider });
            }
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Enumerates the master list, rows marked deleted included.
        /// </summary>
        public IEnumerator<T> GetEnumerator ()
        {
            return m_rowProviderList.GetEnumerator ();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clears the lists and detaches the binding-list handlers; both fields are set to null, so
        /// the collection cannot be used afterwards.
        /// </summary>
        public virtual void Dispose ()
        {
            Clear ();
            if (m_visualizationDataSource != null)
            {
                m_visualizationDataSource.ListChanged -= OnDataSourceListChanged;
                m_visualizationDataSource.ListChanging -= OnDataSourceListChanging;
            }

            m_rowProviderList = null;
            m_visualizationDataSource = null;
        }

        #endregion
    }
}
