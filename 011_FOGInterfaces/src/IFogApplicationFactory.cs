namespace FOG.Interfaces
{
    /// <summary>
    /// Finds the installed application (one per process).
    /// </summary>
    public interface IFogApplicationFactory
    {
        IFogApplication CreateApplication();
    }
}
