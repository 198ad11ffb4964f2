/*
 * Base for row datasets whose items are table-based special items, with undo/redo operations
 * labelled by a tabular-data resource string. Before a save, each item's pending table changes are
 * applied. Subclasses are responsible for setting DatasetType.
 */
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Objects.RowDataset;

namespace FOG.Project.SpecificObjects.TimeSeries
{
    public abstract class FogTimeSeriesDataset : FogUniqueIdRowProviderDataset<IFogDatabaseTableBasedSpecialItem>, IFogTimeSeriesDataset
    {
        #region Contructors
        protected FogTimeSeriesDataset(IFogStructure structure)
            :
            base(structure)
        {
            this.OperationName = Common.Properties.Resources.UNDO_REDO_TABULAR_DATA_UPDATING;
        }
        #endregion

        #region Overrides of FogUniqueIdRowProviderDataset
        protected override void OnSaving()
        {
            // The foreach casts every item to FogTableBasedSpecialItem, so an item of any other
            // type throws InvalidCastException.
            foreach (FogTableBasedSpecialItem item in this.Items)
            {
                item.ApplyTableChanges();
            }
        }

        protected override void OnSaved()
        {
        }
        #endregion

        #region Implementation of IFogTimeSeriesDataset
        /// <summary>
        /// Only subclasses can assign this property, and it stays null until they do.
        /// </summary>
        public IFogTimeDataDatasetType DatasetType
        {
            get;
            protected set;
        }
        #endregion
    }
}
