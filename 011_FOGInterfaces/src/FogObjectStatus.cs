namespace FOG.Interfaces
{
    /// <summary>
    /// Tracks an object's lifecycle. None is the default.
    /// </summary>
    public enum FogObjectStatus : int
    {
        None = 0,
        New = 1,
        Existent = 2,
        Deleted = 3
    }
}
