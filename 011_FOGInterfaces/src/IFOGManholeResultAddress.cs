/*
 * Addresses a result by the manhole feature's name.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  public interface IFOGManholeResultAddress : IFOGBaseResultAddress
  {
    string FeatureName { get; set; }
  }
}
