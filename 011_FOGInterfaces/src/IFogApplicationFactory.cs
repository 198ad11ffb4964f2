namespace FOG.Interfaces
{
    /// <summary>
    /// Builds the application object for an extension.
    /// </summary>
    public interface IFogApplicationFactory
    {
        IFogApplication CreateApplication(IFogExtension extension);
    }
}
