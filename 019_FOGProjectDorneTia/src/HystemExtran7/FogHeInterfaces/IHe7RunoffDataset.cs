namespace FogHeInterfaces
{
    /// <summary>
    /// The HystemExtran 7 runoff dataset names the element its point sources (sanitary sites) are
    /// stored in.
    /// </summary>
    public interface IHe7RunoffDataset
    {
        string PointSourceElementName { get; }
    }
}
