using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogGeometryProjector.
  /// </summary>
  public interface IFogGeometryProjector
  {
    /// <summary>
    /// Returns the geometry in the spatial reference of the target feature class.
    /// </summary>
    IGeometry ProjectToDataset(IGeometry sourceValue, IFeatureClass targetDataset);
  }
}
