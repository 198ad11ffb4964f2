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
        // other spellings the callers use
        Unspecified = None,
        topolgyrule = None,
        AREA_NO_GAPS = AreaNoGaps,
        Gap = AreaNoGaps,
        AREA_NO_OVERLAP = AreaNoOverlap,
        ZeroAreaOverlay = AreaNoOverlap,
        // spellings of the 2D flooding plug-in (both set on overlap rules)
        DATASET = AreaNoOverlap,
        FZ005 = AreaNoOverlap,
    }
}
