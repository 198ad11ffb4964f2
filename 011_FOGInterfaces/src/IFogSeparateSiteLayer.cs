namespace FOG.Interfaces
{
    /// <summary>
    /// A site layer kept apart from the runoff dataset's main layers.
    /// </summary>
    public interface IFogSeparateSiteLayer : IFogSiteLayer
    {
    }
}
