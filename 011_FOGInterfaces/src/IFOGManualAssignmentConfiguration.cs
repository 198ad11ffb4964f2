/*
 * Exposes a settable structure, a read-only list of area-assignment groups by source and a
 * parameterless Load.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentConfiguration.
  /// </summary>
  public interface IFogManualAssignmentConfiguration
  {
    IFogStructure Structure { get; set; }
    
    IList<IFogManualAssignmentGroupBySource> AreaAssignmentGroups { get; }
    
    void Load();
  }
}
