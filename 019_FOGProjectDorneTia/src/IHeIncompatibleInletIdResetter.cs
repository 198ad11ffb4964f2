/*
 * Declares resetting area inlet ids and incompatible connections, for one pipe or a map of pipes
 * whose sewer type may be null.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHeIncompatibleInletIdResetter
  {
    IFogStructure Structure { get; set; }
    void Initialize();

    void ResetInletIdsForAreas(IEnumerable<string> inletIds);
    void ResetIncompatibleConnections(string pipeId, HeSewerType? pipeSewerType);
    void ResetIncompatibleConnections(IDictionary<string, HeSewerType?> pipeSewerTypesById);
  }
}
