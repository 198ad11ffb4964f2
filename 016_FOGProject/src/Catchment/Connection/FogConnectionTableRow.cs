using FOG.Common;

namespace FOG.Project.Catchment.Connection
{
	/// <summary>
	/// Represents description class for CConnection Between objects
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("OID = {OID} | CatchmentID = {CatchmentID ?? string.Empty} | ConnectionPointID = {ConnectionPointID ?? string.Empty} | Locked = {Locked}")]
	public class FogConnectionTableRow : FOG.Interfaces.IFogConnectionTableRow
	{
		/// <summary>
		/// Every row starts as assigned, and Changed starts false until SetChanged is called.
		/// </summary>
		public FogConnectionTableRow(int oid, string catchmentID, string connectionPointID, bool locked, bool created)
		{
			OID = oid;
			CatchmentID = catchmentID;
			ConnectionPointID = connectionPointID;
			Locked = locked;
			Created = created;
			Assigned = true;
		}

		/// <summary>
		/// Rows built without an OID are new: OID is -1 and Created is true.
		/// </summary>
		public FogConnectionTableRow(string catchmentID, string connectionPointID, bool locked)
			: this(-1, catchmentID, connectionPointID, locked, true)
		{ }

		/// <summary>
		/// Rows built with an OID come from storage and are marked as not created.
		/// </summary>
		public FogConnectionTableRow(int oid, string catchmentID, string connectionPointID, bool locked)
			: this(oid, catchmentID, connectionPointID, locked, false)
		{ }

		#region IFogConnectionTableRow Members

		/// <summary>
		/// Gets \ sets Oid
		/// </summary>
		public int OID { get; set; }

		/// <summary>
		/// Gets \ sets catchment ID
		/// </summary>
		public string CatchmentID { get; set; }

		/// <summary>
		/// Gets \ sets connection point ID
		/// </summary>
		public string ConnectionPointID { get; set; }

		/// <summary>
		/// Gets \ sets connection lock status
		/// </summary>
		public bool Locked { get; set; }

		public bool Assigned { get; set; }

		/// <summary>
		/// Gets \ sets created state for this connection
		/// </summary>
		public bool Created {
			get;
			set; }

		/// <summary>
		/// Gets changed status
		/// </summary>
		public bool Changed
		{
			get; private set;
		}

		public void SetChanged()
		{
			Changed = true;
		}

		#endregion
	}
}
