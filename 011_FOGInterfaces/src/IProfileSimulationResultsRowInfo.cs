/*
 * Profile table row info that is refreshed from a given result element.
 */
namespace FOG.Interfaces
{
    public interface IProfileSimulationResultsRowInfo : IProfileTableRowInfo
    {
        void UpdateRowInfo(IFOGBaseResultElement resultElement);
    }
}
