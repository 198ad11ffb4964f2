/*
 * Addresses a result by pipe feature name plus a coordinate along that pipe.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  public interface IFOGPipeResultMultiAddress : IFOGPipeResultAddress, IFOGBaseResultAddress
  {
    double CoordinateAlongPipe { get; set; }
  }
}
