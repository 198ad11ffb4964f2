/*
 * Unique-ID dataset of database-table special items, tagged with a time data dataset type.
 */
namespace FOG.Interfaces
{
    public interface IFogTimeSeriesDataset : IFogUniqueIdRowProviderDataset<IFogDatabaseTableBasedSpecialItem>
    {
        IFogTimeDataDatasetType DatasetType { get; }
    }
}
