namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Type codes of the HystemExtran time series, stored with each series.
    /// </summary>
    public enum HeTypeTimeSeries : short
    {
        tsLevel = 1,
        tsFlow = 2,
        tsVelocity = 3,
        tsVolume = 4
    }
}
