/*
 * Time-series counterpart of the tabular dataset type, holding a time-series table layout.
 */
namespace FOG.Interfaces
{
    public interface IFogTimeDataDatasetType
    {
        int NummericCode { get; }
        bool IsEditable { get; set; }
        IFogTimeSeriesTableLayout TableLayout { get; set; }
    }
}
