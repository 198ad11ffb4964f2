namespace FOG.GraphControls
{
    /// <summary>
    /// How the ground level is drawn, the values of the ground level setting's Type.
    /// </summary>
    internal enum enumTerrainLevelType
    {
        fitline = 1,
        rectangle = 2,
        gradient = 3
    }
}
