/*
 * Treats two spatial references as compatible when GeometryUtils.AreCoordinateSystemsCompatible
 * says so, or when both are geographic coordinate systems whose datums compare equal through
 * IClone.IsEqual.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common.Utilities
{
  public class SpatialReferenceUtils
  {
    public static bool AreSpatialReferencesCompatible(
      ISpatialReference firstSystem,
      ISpatialReference secondSystem)
    {
      return GeometryUtils.AreCoordinateSystemsCompatible(firstSystem, secondSystem) ||
             (firstSystem is IGeographicCoordinateSystem &&
              secondSystem is IGeographicCoordinateSystem &&
              ((IClone)((IGeographicCoordinateSystem)firstSystem).Datum).IsEqual((IClone)((IGeographicCoordinateSystem)secondSystem).Datum));
    }
  }
}
