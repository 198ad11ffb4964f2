/*
 * Declares a settable From and To top level pair for structures.
 */
namespace FOG.Project.DorneTia
{
  public interface ITopLevelDependentStructure
  {
    double FromTopLevel { get; set; }
    double ToTopLevel { get; set; }
  }
}
