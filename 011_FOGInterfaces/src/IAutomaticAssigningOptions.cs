/*
 * Settings for automatic assigning: a maximum distance, three settable flags and one get-only
 * flag.
 */
namespace FOG.Interfaces
{
    public interface IAutomaticAssigningOptions
    {
        double MaximumDistance { get; set; }
        bool OverrideLockedConnections { get; set; }
        bool RemoveExistingConnections { get; set; }
        bool SelectedConnectionPoints { get; set; }
        bool BreakEachRunoffSourceConnectionsOfScope { get; }
    }
}
