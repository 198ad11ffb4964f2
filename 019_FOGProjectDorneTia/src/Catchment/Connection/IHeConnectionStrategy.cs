using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Connection
{
  /// <summary>
  /// The connection strategy of a HystemExtran catchment engine.
  /// </summary>
  public interface IHeConnectionStrategy : IFogSourceConnectionStrategy
  {
  }
}
