/*
 * Mirrors the rows of one geodatabase table as in-memory items. The constructor resolves the table
 * element from the derived class's ElementName, and a derived class supplies the DatasetFilter
 * that builds query filters. Loading clears the items, reads matching rows through a search
 * cursor, copies each into a row object tied to its OID, and passes it to the abstract
 * AddItemForRow. The failure-tolerant variant collects a binding for each row that fails instead.
 * Deletion removes matched rows straight from the table through an update cursor. Dispose drops
 * all references, after which the public load methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    public abstract class FogRowProviderDataset : IFogRowProviderDataset
    {
        protected FogRowProviderDataset(IFogStructure structure)
        {
            CurrentStructure = structure;
            // ElementName is abstract and read inside the base constructor, so an override runs
            // before the derived constructor body and must not rely on fields that body sets.
            Element = CurrentStructure[ElementName];
        }

        protected abstract string ElementName { get;}

        protected IFogStructure CurrentStructure { get; set; }

        /// <summary>
        /// No value is set here; a derived class must assign one before LoadData, which calls
        /// CreateFilterForDatasetItems on it.
        /// </summary>
        protected IFogDatasetFilter DatasetFilter { get; set; }

        public IFogElement Element { get; protected set; }

        /// <summary>
        /// Deletes all items and inserts the new set from input query.
        /// </summary>
        public void LoadData()
        {
            if (CurrentStructure == null)
                return;

            var spatialFilter = CreateFilterForDatasetItems();
            LoadDataByFilter(spatialFilter);
            CommonUtils.ReleaseComObject(spatialFilter);
        }

        protected virtual void LoadDataByFilter(ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter)
        {
            var elem = Element;

            // Items are cleared before the cursor opens, so an exception while reading leaves only
            // the rows read so far.
            ClearItems();
            // The using block disposes the cursor even when a row copy or an add throws.
            using (var cr = FOGCursor.MakeSearchCursor(elem.ESRITable, queryFilter, true))
            {
                foreach (var row in cr.Rows)
                {
                    // Creating the row with the stored OID and then copying the buffer binds the
                    // item to the existing table row rather than to a new one.
                    var fogRow = elem.CreateRow(row.OID);
                    fogRow.FromRowBuffer(row);
                    AddItemForRow(fogRow);
                }
            }
        }

        protected virtual void DeleteDataByFilter(ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter)
        {
            var elem = Element;
            // Rows are deleted only in the table; the in-memory collection is not changed, so
            // loaded items for deleted rows stay until the next load.
            using (var cr = FOGCursor.MakeUpdateCursor(elem.ESRITable, queryFilter))
                foreach (var row in cr.Rows)
                    cr.DeleteCurrent();
        }

        public IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadDataRemovingFailures()
        {
            if (CurrentStructure == null)
                return Enumerable.Empty<IFogRowProviderLoadingExceptionBinding>();

            var spatialFilter = CreateFilterForDatasetItems();

            // The finally releases the filter even when loading throws. The result is a fully
            // built list, so releasing after the return costs nothing.
            try
            {
                return LoadDataByFilterRemovingFailures(spatialFilter);
            }
            finally
            {
                CommonUtils.ReleaseComObject(spatialFilter);
            }
        }

        protected virtual IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadDataByFilterRemovingFailures(ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter)
        {
            var elem = Element;
            var exceptions = new List<IFogRowProviderLoadingExceptionBinding>();

            ClearItems();
            using (var cr = FOGCursor.MakeSearchCursor(elem.ESRITable, queryFilter, true))
            {
                foreach (var row in cr.Rows)
                {
                    var fogRow = elem.CreateRow(row.OID);
                    fogRow.FromRowBuffer(row);
                    // A non-null binding describes a row that failed to load; a null result means
                    // the item was added.
                    var bindedEx = AddItemForRowRemovingFailures(fogRow);
                    if (bindedEx != null)
                        exceptions.Add(bindedEx);
                }
            }

            return exceptions;
        }

        protected ESRI.ArcGIS.Geodatabase.IQueryFilter CreateFilterForDatasetItems()
        {
            return DatasetFilter.CreateFilterForDatasetItems();
        }

        protected abstract void AddItemForRow(IFogRow row);

        protected abstract IFogRowProviderLoadingExceptionBinding AddItemForRowRemovingFailures(IFogRow row);

        public abstract void SaveData();

        /// <summary>
        /// Raises the modified notification keyed by ElementName; SaveData calls this only after
        /// the edit has been stopped.
        /// </summary>
        protected void OnSavedEvent()
        {
            CurrentStructure.ObjectGroupFactory.DatasetEvents.OnDatasetModified(ElementName);
        }

        protected abstract int Count { get; }
        protected abstract void ClearItems();

        #region IDisposable Implementation

        ~FogRowProviderDataset()
        {
            // The finalizer path only nulls references and does not touch the item collection.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // SuppressFinalize runs only for an explicit Dispose, so a disposed object skips
            // finalization. Calling Dispose again just nulls the fields again.
            if (disposing)
                GC.SuppressFinalize(this);

            Element = null;
            CurrentStructure = null;
            DatasetFilter = null;
        }

        #endregion
    }
}
