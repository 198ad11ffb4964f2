namespace FOG.License
{
    /// <summary>
    /// Unspecified is zero, the default of an unset field.
    /// </summary>
    public enum LicenseLocation
    {
        Unspecified = 0,
        LocalSingleUse,
        NetworkConcurrent,
        LocalDongle
    };

    /// <summary>
    /// Starts at 1, so a zero value matches no language.
    /// </summary>
    public enum LicenseLanguage
    {
        English = 1,
        German = 2,
        Norwegian = 3,
    };

    public enum LicenseEngineType
    {
        Unknown = 0,
        HystemExtran,
        MouseEpanet,
    }
}
