/*
 * Merges a target class and a manual assignment class into one strategy, adding a display name, a
 * list of targets and two boolean layer checks.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentStrategy.
  /// </summary>
  public interface IFogManualAssignmentStrategy : IFogAssignTargetClass, IFogManualAssignmentClass
  {
    string DisplayName { get; }

    IList<IFogAssignTargetClass> Targets { get; }

    bool IsValidAndSelectableLayer();

    bool HasSelectedFeatures();
  }
}
