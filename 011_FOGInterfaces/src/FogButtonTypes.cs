namespace FOG.Interfaces
{
    /// <summary>
    /// Selects how a command is hosted. SimpleAlwaysEnabled ignores enablement checks.
    /// </summary>
    public enum FogButtonTypes : int
    {
        Simple = 0,
        Radio = 1,
        Toolbar = 2,
        Form = 3,
        SimpleAlwaysEnabled = 4,
    }
}
