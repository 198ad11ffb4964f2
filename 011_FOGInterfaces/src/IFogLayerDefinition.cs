/*
 * Sets, adds or removes named queries on a layer definition and adds or removes object ids in its
 * filter.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogLayerDefinition.
  /// </summary>
  public interface IFogLayerDefinition
  {
    void SetOrAddQuery(string name, string query);
    void RemoveQueryIfAny(string name);
    void AddOidForFilterIfRequired(int oid);
    void RemoveOidFromFilter(int oid);
  }
}
