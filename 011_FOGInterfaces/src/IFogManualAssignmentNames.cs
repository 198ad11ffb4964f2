/*
 * Enumerates simplified row names, also exposed as Content, and reports whether empty names were
 * found and ignored.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogManualAssignmentNames.
  /// </summary>
  public interface IFogManualAssignmentNames : IEnumerable<ISimplifiedRowName>
  {
    IEnumerable<ISimplifiedRowName> Content { get; }
    bool WereEmptyNamesFoundAndIgnored { get; }
  }
}
