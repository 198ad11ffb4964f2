/*
 * Addresses a result by a single coordinate value.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  public interface IFOGCoordResultAddress : IFOGBaseResultAddress
  {
 		double Coord { set; get; }
	
	}
}
