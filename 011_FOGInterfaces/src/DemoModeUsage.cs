namespace FOG.Interfaces
{
    /// <summary>
    /// Sets how a feature behaves under a demo license. Forbidden is 0.
    /// </summary>
    public enum DemoModeUsage : int
    {
        Forbidden,
        Decreasive,
        Full
    }
}
