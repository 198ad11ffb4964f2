/*
 * Gives only the map's spatial reference and units, read-only, without the drawing members that
 * the full context adds.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace Fog.Extension.Network.Design
{
    public interface IWeakMapCooperationContext
    {
        /// <summary>
		/// 地图的空间参考
		/// </summary>
        ISpatialReference MapSpatialReference { get; }

        /// <summary>
        /// 视图单位。
        /// </summary>
        ESRI.ArcGIS.esriSystem.esriUnits MapUnits { get; }
    }
}
