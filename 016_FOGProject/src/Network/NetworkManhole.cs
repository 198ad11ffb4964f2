/*
 * Pairs a manhole's string ID with its object ID.
 */
namespace FOG.Project.Network
{
	class NetworkManhole
	{
		public NetworkManhole() {}

		public NetworkManhole(string id, int oid)
		{
			ID = id;
			OID = oid;
		}

		public string ID { get; set; }
		public int OID { get; set; }
	}
}
