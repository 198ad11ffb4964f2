using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment
{
  /// <summary>
  /// The connection rows drawn as assignment lines between areas and connection points.
  /// </summary>
  public interface IHeAssignmentVisualizationDataset : IFogConnectionRowDataset
  {
  }
}
