namespace FOG.Common.Utilities
{
    /// <summary>
    /// The result of a task that returns nothing.
    /// </summary>
    internal struct AsyncVoid
    {
    }
}
