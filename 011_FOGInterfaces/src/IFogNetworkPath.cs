using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGNetworkPath.
  /// </summary>
  public interface IFogNetworkPath
  {
    /// <summary>
    /// Manholes along the path.
    /// </summary>
    IList<IFogNetworkPathManhole> Manholes { get; }

    /// <summary>
    /// Pipes along the path.
    /// </summary>
    IList<IFogNetworkPathPipe> Pipes { get; }
  }
}
