/*
 * Unique-ID dataset of database-table special items, tagged with its tabular dataset type.
 */
namespace FOG.Interfaces
{
    public interface IFogTabularDataDataset : IFogUniqueIdRowProviderDataset<IFogDatabaseTableBasedSpecialItem>
    {
        IFogTabularDataDatasetType DatasetType { get; }
    }
}
