namespace FOG.Project.Network
{
    /// <summary>
    /// How a drawn pipe snaps: as a straight line or by its last segment ends.
    /// </summary>
    public enum PipeSnappingMode
    {
        StraightLine,
        LastSegmentsEnds
    }
}
