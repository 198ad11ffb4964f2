namespace FOG.Interfaces
{
    /// <summary>
    /// All headers of the FogReleationshipRules.
    /// </summary>
    public enum FogTopologyRuleType : int
    {
        /// <summary>
        /// Rule types number implicitly from 1 after None.
        /// </summary>
        None = 0,
        AreaNoGaps,
        AreaNoOverlap,
    }
}
