using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Получатель точки, указанной на карте инструментом выбора координат
  /// </summary>
  public interface IFOGCoordinateToolReceiver
  {
    /// <summary>
    /// Called when the coordinate tool is switched off, so the receiver can stop waiting for a
    /// point.
    /// </summary>
    void OnDeactiveTool();
    /// <summary>
    /// ownerName names the tool owner that asked for the point.
    /// </summary>
    void OnPointSelected(IPoint selectedPoint, string ownerName);
  }
}
