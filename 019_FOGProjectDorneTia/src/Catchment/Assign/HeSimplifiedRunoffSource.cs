/*
 * Holds one runoff source's ID, geometry, area type, runoff flag and sewer type as plain settable
 * properties, which the default area assigner reads.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign {
    public class HeSimplifiedRunoffSource : IHeSimplifiedRunoffSource {
        public HeSimplifiedRunoffSource() {
            // SewerType starts out Unknown until a caller sets it.
            SewerType = HeSewerType.Unknown;
        }

        public HeSimplifiedRunoffSource(string areaId) : this() {
            AreaId = areaId;
        }

        public string AreaId { get; set; }

        public IGeometry Geometry { get; set; }

        public IFogRunoffSourceAreaType AreaType { get; set; }

        /// <summary>
        /// When true, AssignAreaToConnectionPoint returns null before breaking or searching any
        /// connections.
        /// </summary>
        public bool NoRunoff { get; set; }

        public HeSewerType SewerType { get; set; }
    }
}
