/*
 * Holds one connection row whose key is a connection point ID, an area dataset name and an area
 * ID, plus optional geometries used when the row is written. Every constructor ends in
 * CheckAssignment, which sets Assigned only when all three keys are non-empty. Changing
 * AreaDatasetName afterwards does not recompute Assigned, so CheckAssignment must be called again.
 * The copy constructor copies the keys and lock state but not the geometries, and marks the copy
 * as not created.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;

namespace FOG.Project.DorneTia
{
	public sealed class HeConnectionTableRow : FogConnectionTableRow, IHeConnectionTableRow
	{
		public HeConnectionTableRow(int oid, string connectionPointID,
		                            string areaDatasetName, string areaID,
		                            bool locked, bool created)
			: base(oid, areaID, connectionPointID, locked, created)
		{
			AreaDatasetName = areaDatasetName;
			CheckAssignment();
		}

		public HeConnectionTableRow(string connectionPointID,
		                            string areaDatasetName, string areaID, bool locked)
			: this(-1, connectionPointID, areaDatasetName, areaID, locked)
		{
		}

		public HeConnectionTableRow(int oid, string connectionPointID,
		                            string areaDatasetName, string areaID, bool locked)
			: this(oid, connectionPointID, areaDatasetName, areaID, locked, false)
		{
		}

		public HeConnectionTableRow(HeConnectionTableRow row)
			: this(row.OID, row.ConnectionPointID, row.AreaDatasetName, row.CatchmentID, row.Locked, false)
		{
		}

		public string AreaDatasetName { get; set; }

		public IGeometry Geometry { get; set; }

		public IGeometry ConnectionPointGeometry { get; set; }

		public IGeometry AreaGeometry { get; set; }

		public void CheckAssignment()
		{
			Assigned = !string.IsNullOrEmpty(ConnectionPointID) &&
			           !string.IsNullOrEmpty(AreaDatasetName) &&
			           !string.IsNullOrEmpty(CatchmentID);
		}
	}
}
