/*
 * Declares a weir with chamber and crest levels and a type, inheriting top levels.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IWeirStructure : IStructureObject, IFogNetworkPathStructure, 
    INetworkIdentifiable, ITopLevelDependentStructure
  {
    double ChamberLevel { get; set; }
    double CrestLevel { get; set; }
    HeWeirType WierType { get; set; }
  }
}
