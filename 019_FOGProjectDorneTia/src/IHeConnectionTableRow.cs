using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// A HystemExtran connection row (of the connection table or of the connection lines): it also
  /// names the area dataset its area ID belongs to.
  /// </summary>
  public interface IHeConnectionTableRow : IFogConnectionTableRow
  {
    string AreaDatasetName { get; }
  }
}
