using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// A pipe to be created from its geometry.
  /// </summary>
  public interface IPipeToCreate
  {
    /// <summary>
    /// Gets the pipe as polyline.
    /// </summary>
    /// <returns>
    /// Pipe as polyline.
    /// </returns>
    IPolyline AsPolyline();
  }
}
