/*
 * Builds a default ArcGIS symbol for a geometry type and an int color.
 */
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IDefaultSymbolProvider
    {
        ISymbol MakeDefaultSymbol(esriGeometryType geometryType, int color);
    }
}
