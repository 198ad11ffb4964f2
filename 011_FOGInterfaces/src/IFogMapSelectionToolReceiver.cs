using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogMapSelectionToolReceiver.
  /// </summary>
  public interface IFogMapSelectionToolReceiver
  {
    /// <summary>
    /// Called when the map selection tool is deactivated.
    /// </summary>
    void OnDeactiveTool();

    /// <summary>
    /// Key identifies the request that the selection answers.
    /// </summary>
    void OnMapSelected(IGeometry selection, string key);
  }
}
