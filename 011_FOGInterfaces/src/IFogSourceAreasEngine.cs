/*
 * Source-side areas engine that adds a connection row dataset and a custom manual-assignment GUI
 * to the shared engine contract.
 */
namespace FOG.Interfaces
{
    public interface IFogSourceAreasEngine : IFogSourceOrConsumerAreasEngine
    {
        IFogConnectionRowDataset ConnectionRowDataset { get; }
        IFogManualAssignmentGui CustomManualAssignment { get; }
    }
}
