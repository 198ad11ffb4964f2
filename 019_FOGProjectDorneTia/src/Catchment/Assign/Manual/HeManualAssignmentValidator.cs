/*
 * Manual-assignment validator whose only added member builds a new, empty
 * HEConnectionTableRowCollection for connection table rows.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
	public class HeManualAssignmentValidator : FogManualAssignmentValidator
	{
		protected virtual IFogConnectionTableRowCollection CreateConnectionTableRowCollection()
		{
			return new HEConnectionTableRowCollection();
		}
	}
}
