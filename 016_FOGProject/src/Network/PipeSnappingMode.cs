namespace FOG.Project.Network
{
    /// <summary>
    /// How a drawn pipe snaps: as a straight line or by its last segment ends.
    /// </summary>
    public enum PipeSnappingMode
    {
        StraightLine,
        LastSegmentsEnds,
        // other spellings the callers use
        Straight = StraightLine,
        Ends = LastSegmentsEnds
    }
}
