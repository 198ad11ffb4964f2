/*
 * A network-identifiable structure entry with a settable object id and a type string.
 */
namespace FOG.Interfaces
{
  public interface IFogNetworkPathStructure : INetworkIdentifiable
  {
    int OID { get; set; }
    string Type { get; set; }
  }
}
