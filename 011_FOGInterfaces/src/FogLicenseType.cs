namespace FOG.Interfaces
{
    /// <summary>
    /// Invalid is zero, so a default or uninitialised value counts as no license.
    /// </summary>
    public enum FogLicenseType : int
    {
        Invalid = 0,
        Demo = 1,
        Full = 2,
        // other spellings the callers use
        None = Invalid,
        Production = Full,
    }
}
