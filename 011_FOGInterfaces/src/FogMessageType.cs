namespace FOG.Interfaces
{
    /// <summary>
    /// Describes message types.
    /// </summary>
    public enum FogMessageType : int
    {
        /// <summary>
        /// Ordered by severity: Info is 0 and Error is 2.
        /// </summary>
        Info,
        Warning,
        Error
    }
}
