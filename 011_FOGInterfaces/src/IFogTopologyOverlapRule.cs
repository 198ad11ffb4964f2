namespace FOG.Interfaces
{
    /// <summary>
    /// The rule that areas of the involved classes must not overlap.
    /// </summary>
    public interface IFogTopologyOverlapRule : IFogTopologyRule
    {
    }
}
