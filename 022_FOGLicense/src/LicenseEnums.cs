/*
 * Enumerations for where a license lives, which language its messages use, and which engine it
 * covers.
 */
namespace FOG.License
{
    public enum LicenseLocation
    {
        Unspecified = 0,
        LocalSingleUse,
        NetworkConcurrent,
        LocalDongle,
        // other spellings the callers use
        Undefined = Unspecified,
        /// <summary>
        /// Aliases share values with the first members, so Local and Machine compare equal to
        /// LocalSingleUse, and ToString may return either name.
        /// </summary>
        Local = LocalSingleUse,
        Machine = LocalSingleUse,
        ConcurrentLocation = NetworkConcurrent,
        Network = NetworkConcurrent
    };

    public enum LicenseLanguage
    {
        /// <summary>
        /// Values start at 1, so a default LicenseLanguage of 0 matches no named member.
        /// </summary>
        English = 1,
        German = 2,
        Norwegian = 3,
        CZ = 4,
        Polish = 5,
    };

    public enum LicenseEngineType
    {
        Unknown = 0,
        HystemExtran,
        MouseEpanet,
    }
}
