namespace FOG.License
{
    /// <summary>
    /// A licence file locator that knows where the external licence assistant program lies.
    /// </summary>
    public interface ILicenseAssistantProvider
    {
        /// <summary>
        /// Full path of the licence assistant program.
        /// </summary>
        string LicenseAssistantLocation { get; }
    }
}
