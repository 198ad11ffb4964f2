/*
 * A network-identifiable manhole entry that carries its array of path structures.
 */
namespace FOG.Interfaces
{
  public interface IFogNetworkPathManhole : INetworkIdentifiableEx, INetworkIdentifiable
  {
    IFogNetworkPathStructureArray Structures { get; }
  }
}
