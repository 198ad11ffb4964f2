using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// This interface automatically creates a geometry that represents the 
  /// connection between a given connection point (manhole or outlet) 
  /// and a runoff source (site or catchment)
  /// </summary>
  public interface IHeSingleConnectionGeometryBuilder
  {
		ISpatialReference OutputSpatialReference { get; set; }

		/// <summary>
		/// The result is produced in OutputSpatialReference.
		/// </summary>
		IGeometry CreateConnectionGeometry(IGeometry connectionPointGeometry, IGeometry catchmentOrSiteGeometry);

    IGeometry SimplifyConnectionPointGeometry(IGeometry connectionPointGeometry);
		IGeometry SimplifyRunoffSourceGeometry(IGeometry catchmentOrSiteGeometry);
  }
}
