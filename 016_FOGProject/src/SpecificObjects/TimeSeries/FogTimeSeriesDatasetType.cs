/*
 * Base description of a time-series dataset type, holding its table layout, whether it can be
 * edited, and a numeric code that each subclass supplies. New instances start editable, and
 * TableLayout stays null until it is set.
 */
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Objects.RowDataset;

namespace FOG.Project.SpecificObjects.TimeSeries
{
    public abstract class FogTimeSeriesDatasetType : IFogTimeDataDatasetType
    {
        #region Implementation of IFogTimeDataDatasetType
        public IFogTimeSeriesTableLayout TableLayout
        {
            get;
            set;
        }

        public bool IsEditable
        {
            get;
            set;
        }

        public abstract int NummericCode
        {
            get;
        }
        #endregion

        #region Constructors
        protected FogTimeSeriesDatasetType()
        {
            this.IsEditable = true;
        }
        #endregion
    }
}
