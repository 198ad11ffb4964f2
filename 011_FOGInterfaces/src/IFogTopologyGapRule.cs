/*
 * Topology rule carrying a settable Area value.
 */
namespace FOG.Interfaces
{
    public interface IFogTopologyGapRule : IFogTopologyRule
    {
        double Area { get; set; }
    }
}
