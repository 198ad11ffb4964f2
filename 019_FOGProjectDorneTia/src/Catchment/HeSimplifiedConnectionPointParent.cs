/*
 * Extends the parent record with an optional sewer type, null when the parent has none.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment
{
    public class HeSimplifiedConnectionPointParent : SimplifiedConnectionPointParent
    {
        public HeSewerType? SewerType { get; set; }
    }
}
