/*
 * Adds a settable point location to the network manhole's ID and OID.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Network
{
	class LocalizedManhole : NetworkManhole
	{
		public LocalizedManhole() {}

		public LocalizedManhole(string id, int oid) : base(id, oid) {}

		public IPoint Location { get; set; }
	}
}
