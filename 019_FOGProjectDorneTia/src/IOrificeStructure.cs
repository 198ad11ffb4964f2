/*
 * Declares an orifice structure with type, bottom line and top levels, without inheriting
 * ITopLevelDependentStructure.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IOrificeStructure : IStructureObject, IFogNetworkPathStructure, INetworkIdentifiable
  {
    HeOrificeType OrificeType { get; set; }
    double BottomLine { get; set; }
    double FromTopLevel { get; set; }
    double ToTopLevel { get; set; }
  }
}
