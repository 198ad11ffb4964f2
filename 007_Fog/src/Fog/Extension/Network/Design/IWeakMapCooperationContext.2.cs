/*
 * Read-only map facts a caller needs: the map's spatial reference and its length units.
 */
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Extension.Network.Design
{
    interface IWeakMapCooperationContext
    {
        ISpatialReference MapSpatialReference { get; }

        esriUnits        MapUnits          { get; }
    }
}
