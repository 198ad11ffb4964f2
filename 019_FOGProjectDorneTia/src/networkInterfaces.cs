/*
 * Declares a pipe structure check and a nullable cross-section area from a row buffer.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHasStructureChecker
  {
    bool HasStructure(IFogObject pipe);
  }

  public interface IHeCrossSectionAreaCalculator
  {
    double? GetArea(IRowBuffer pipeBuffer);
  }
}
