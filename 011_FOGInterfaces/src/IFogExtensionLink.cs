namespace FOG.Interfaces
{
    /// <summary>
    /// Gives the extension an object is linked to (null when not linked).
    /// </summary>
    public interface IFogExtensionLink
    {
        IFogExtension FogExtension { get; }
    }
}
