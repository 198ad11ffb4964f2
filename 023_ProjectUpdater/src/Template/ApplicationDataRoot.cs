namespace ProjectUpdater.Template
{
    /// <summary>
    /// The enum to define application data root
    /// </summary>
    public enum ApplicationDataRoot
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no member.
        /// </summary>
        Galrovel = 1,
        Evdania = 2
    }
}
