namespace FOG.Interfaces
{
    /// <summary>
    /// How a progress session ended, as returned by a process started with a progress window.
    /// </summary>
    public enum FogCalculationProgressSessionResults : int
    {
        Normal = -1,
        CalculationStartError = -2,
        Aborted = -3
    }
}
