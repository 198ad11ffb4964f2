namespace FOG.Interfaces
{
    /// <summary>
    /// How many attributes a quick intersection copies to its output.
    /// </summary>
    public enum QuickIntersectionAttributes : short
    {
        All = 0,
        OnlyOid = 1
    }

    /// <summary>
    /// SameAsInput (0) is the default, keeping the input geometry type.
    /// </summary>
    public enum QuickIntersectionOutputGeometry : short
    {
        SameAsInput = 0,
        Lines = 1,
        Points = 2,
    }
}
