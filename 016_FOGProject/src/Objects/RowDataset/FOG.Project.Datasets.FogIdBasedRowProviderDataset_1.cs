/*
 * Adds id-keyed loading and deletion to a collection-backed row dataset. Each public method
 * returns at once when the structure has been cleared by Dispose. Otherwise it asks the dataset
 * filter, viewed as an id filter, for a query filter built from one id or several. It passes that
 * filter to the base class's load or delete routine and then releases the COM filter object.
 * Loading a single id that matches no stored row puts a new row carrying that id into the
 * collection instead.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    public abstract class FogIdBasedRowProviderDataset<T> : FogRowProviderCollectionBasedDataset<T>, IFogUniqueIdRowProviderDataset
        where T : IFogRowProvider
    {
        protected FogIdBasedRowProviderDataset(IFogStructure structure) : base(structure)
        {
            // Ids come with no prefix, and suffixes start at 100; the derived unique-id dataset
            // refills the repository's Items with the current collection before each generation.
            UniqueIdRepository = new UniqueItemIdRepository { Prefix = string.Empty, StartSuffix = 100 };
        }

        /// <summary>
        /// Deletes all items and inserts item binded with id.
        /// </summary>
        public void LoadSingleItem(string id)
        {
            // CurrentStructure becomes null after Dispose, so a disposed dataset ignores the call.
            if (CurrentStructure == null)
                return;

            var spatialFilter = CreateFilterForSingleDatasetItem(id);
            LoadDataByFilter(spatialFilter);

            // Count of zero means no stored row had this id, so a new row is added with its id
            // field preset; it exists only in memory until SaveData applies it.
            if (Count == 0)
            {
                var row = Element.CreateNewRow();
                row[Element.Fields.IDFieldName] = id;
                AddItemForRow(row);
            }

            CommonUtils.ReleaseComObject(spatialFilter);
        }

        public IEnumerable<IFogRowProviderLoadingExceptionBinding> LoadSingleItemRemovingFailures(string id)
        {
            if (CurrentStructure == null)
                return Enumerable.Empty<IFogRowProviderLoadingExceptionBinding>();

            var spatialFilter = CreateFilterForSingleDatasetItem(id);
            // Rows whose items fail to load come back as bindings in exs and are handled by the
            // collection's AddRemovingIfFailed. Count is checked after this, so if every matching
            // row failed, the placeholder row is still added.
            var exs = LoadDataByFilterRemovingFailures(spatialFilter);
            if (Count == 0)
            {
                var row = Element.CreateNewRow();
                row[Element.Fields.IDFieldName] = id;
                AddItemForRow(row);
            }

            CommonUtils.ReleaseComObject(spatialFilter);

            return exs;
        }

        public void DeleteItems(IEnumerable<string> ids)
        {
            if (CurrentStructure == null)
                return;

            var spatialFilter = CreateFilterForDatasetItems(ids);
            DeleteDataByFilter(spatialFilter);
            CommonUtils.ReleaseComObject(spatialFilter);
        }

        public void DeleteSingleItem(string id)
        {
            if (CurrentStructure == null)
                return;

            var spatialFilter = CreateFilterForSingleDatasetItem(id);
            DeleteDataByFilter(spatialFilter);
            CommonUtils.ReleaseComObject(spatialFilter);
        }

        /// <summary>
        /// The cast throws InvalidCastException when DatasetFilter does not implement
        /// IFogIdDatasetFilter. A null filter casts to null, and the call made on it then throws
        /// NullReferenceException.
        /// </summary>
        private IFogIdDatasetFilter IdDatasetFilter => (IFogIdDatasetFilter)DatasetFilter;

        public UniqueItemIdRepository UniqueIdRepository { get; private set; }

        private ESRI.ArcGIS.Geodatabase.IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            return IdDatasetFilter.CreateFilterForSingleDatasetItem(id);
        }

        private ESRI.ArcGIS.Geodatabase.IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids)
        {
            return IdDatasetFilter.CreateFilterForDatasetItems(ids);
        }
    }
}
