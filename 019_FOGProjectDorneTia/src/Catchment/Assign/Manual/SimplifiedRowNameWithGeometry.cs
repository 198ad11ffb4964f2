/*
 * Adds a settable geometry to the OID and ID pair held by SimplifiedRowName.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Project.Catchment.Assignment.Manual;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
    public class SimplifiedRowNameWithGeometry : SimplifiedRowName
    {
        public SimplifiedRowNameWithGeometry(int oid, string id)
            : base(oid, id)
        {
        }

        public IGeometry Geometry { get; set; }
    }
}
