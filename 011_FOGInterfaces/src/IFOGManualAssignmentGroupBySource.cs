using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentGroupBySource.
  /// </summary>
  public interface IFogManualAssignmentGroupBySource
  {
    string DisplayName { get; }
    /// <summary>
    /// Strategies grouped under the same source.
    /// </summary>
    IList<IFogManualAssignmentStrategy> AssignmentStrategies { get; }
  }
}
