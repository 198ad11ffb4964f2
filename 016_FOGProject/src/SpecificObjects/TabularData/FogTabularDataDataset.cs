/*
 * Dataset of table-based items whose saving first writes each item's pending table edits. The
 * constructor sets the operation name shown for undo and redo. OnSaving runs ApplyTableChanges on
 * every item; OnSaved does nothing.
 */
using FOG.Interfaces;
using FOG.Common.Properties;
using FOG.Project.Objects.RowDataset;

namespace FOG.Project.SpecificObjects.TabularData
{
    /// <summary>
    /// Реализация набора табличных данных.
    /// </summary>
    public abstract class FogTabularDataDataset : FogUniqueIdRowProviderDataset<IFogDatabaseTableBasedSpecialItem>, IFogTabularDataDataset
    {
        #region .ctor

        protected FogTabularDataDataset(IFogStructure structure)
            : base(structure)
        {
            OperationName = Resources.UNDO_REDO_TABULAR_DATA_UPDATING;
        }

        #endregion

        #region FogRowProviderDataset implementation
        protected override void OnSaving()
        {
            // The foreach casts each item to FogTableBasedSpecialItem, so an item of another type
            // makes saving throw InvalidCastException.
            foreach (FogTableBasedSpecialItem item in Items)
            {
                item.ApplyTableChanges();
            }
        }

        protected override void OnSaved()
        {
        }

        public IFogTabularDataDatasetType DatasetType { get; protected set; }

        #endregion
    }
}
