namespace FOG.Interfaces
{
  public interface IFogNetworkPathManhole : INetworkIdentifiableEx, INetworkIdentifiable
  {
    /// <summary>
    /// Structures at the manhole.
    /// </summary>
    IFOGNetworkPathStructureArray Structures { get; }
  }
}
