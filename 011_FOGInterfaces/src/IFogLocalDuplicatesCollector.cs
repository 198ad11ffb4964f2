using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Service that scans elements on duplication of id in neighbour elements
  /// </summary>
  public interface IFogLocalDuplicatesCollector
  {
    /// <summary>
    /// Scans elements locally
    /// </summary>
    IFogModelDuplicatedIds CollectDuplicates(IEnumerable<IFogElement> elements, IFogProgressBar trackCancel = null);
  }
}
