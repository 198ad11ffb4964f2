/*
 * Stores loaded items in an IFogRowProviderCollection and implements counting, clearing, adding
 * and saving over it. A derived class turns rows into items through CreateNewItem(IFogRow) and
 * must assign AbstractItems before any load, because every member here uses it. SaveData writes
 * all rows inside one workspace edit operation, with the OnSaving and OnSaved hooks around
 * ApplyAllRows, and then raises the dataset-modified event. Any exception inside the edit aborts
 * it and is rethrown.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    public abstract class FogRowProviderCollectionBasedDataset<T> : FogRowProviderDataset, IObjectConstructorFactory<T> where T : IFogRowProvider
    {
        protected FogRowProviderCollectionBasedDataset(IFogStructure structure) : base(structure)
        {
        }

        protected IFogRowProviderCollection<T> AbstractItems { get; set; }

        /// <summary>
        /// Used as a format string whose {0} receives the layer name, or the internal name when
        /// there is none, to name the edit operation. A null value makes string.Format throw inside
        /// the try, so the edit is aborted.
        /// </summary>
        protected string OperationName { get; set; }

        protected virtual bool CheckIfCollectionHasBeenUpdated()
        {
            return AbstractItems.CheckIfCollectionHasBeenUpdated();
        }

        public sealed override void SaveData()
        {
            if (CurrentStructure == null || Element == null)
                return;

            // When nothing has changed, no edit session is opened and no event is raised.
            if (!CheckIfCollectionHasBeenUpdated())
                return;

            var op = FogWorkspaceEditingOperation.Create(Element.Workspace);
            // StartEditing is outside the try, so if it throws, AbortEditing is not called.
            op.StartEditing();
            try
            {
                OnSaving();
                AbstractItems.ApplyAllRows();
                OnSaved();
                op.StopEditing(string.Format(OperationName, Element.LayerName ?? Element.InternalName));
                OnSavedEvent();
            }
            catch
            {
                op.AbortEditing();
                throw;
            }
        }

        protected abstract void OnSaving();

        protected abstract void OnSaved();

        protected abstract T CreateNewItem(IFogRow newItemFogRow);

        /// <summary>
        /// Sealed so that the single-id load logic, which tests for zero to detect a missing row,
        /// always reads the collection's own count.
        /// </summary>
        protected sealed override int Count => AbstractItems.Count;

        protected override void ClearItems()
        {
            AbstractItems.Clear();
        }

        protected sealed override void AddItemForRow(IFogRow row)
        {
            var wqTestingFreq = CreateNewItem(row);
            // Adds without the failure handling used by AddItemForRowRemovingFailures, so an error
            // from Add propagates to the loader.
            AbstractItems.Add(wqTestingFreq);
        }

        protected override IFogRowProviderLoadingExceptionBinding AddItemForRowRemovingFailures(IFogRow row)
        {
            var wqTestingFreq = CreateNewItem(row);
            return AbstractItems.AddRemovingIfFailed(wqTestingFreq);
        }

        public virtual T CreateNewItem()
        {
            // The new row is filled with the element's defaults and has no stored OID. The item is
            // only returned, not added, so the caller must add it to the collection.
            IFogRow row = Element.CreateNewRowInitializedWithDefaults();
            return CreateNewItem(row);
        }

        protected abstract void InitializeItemsForWholeClass();

        protected abstract void InitializeItemsForSubtype(string fieldName, object value);

        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose empties the collection; on the finalizer path the reference
            // is simply dropped.
            if (disposing && AbstractItems != null)
                ClearItems();

            AbstractItems = null;
            base.Dispose(disposing);
        }
    }
}
