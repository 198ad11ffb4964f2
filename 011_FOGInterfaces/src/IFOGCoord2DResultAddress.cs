/*
 * Addresses a result by an X and Y coordinate pair.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
  public interface IFOGCoord2DResultAddress  : IFOGBaseResultAddress
  {
		double CoordX { get; set; }
		double CoordY { get; set; }
  	   
	}
}
