/*
 * A manhole proposed at a point. It carries a search envelope, an optional suggested bottom level
 * and a flag for matching an existing row; its OID stays -1 until RegisterAsExisting records that
 * row.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Network.MissingManholes
{
	internal class MissingManhole : LocalizedManhole, IExtentProvider
	{
		public MissingManhole(string id, IPoint point, double tolerance) : base(id, -1)
		{
			Location = point;
			IGeometry buffer = ((ITopologicalOperator) Location).Buffer(tolerance);
			// The envelope is a square of side twice the tolerance: tolerance 0.5 at (10, 20)
			// spans 9.5 to 10.5 and 19.5 to 20.5.
			Envelope = GeometryUtils.CreateCopy(buffer.Envelope);
		}

		public double Distance(MissingManhole otherManhole)
		{
			return GeometryUtils.GetDistanceBetweenTwoPoints(Location, otherManhole.Location);
		}
		public IEnvelope Envelope { get; private set; }
		public double? SuggestedBottomLevel { get; set; }
		public bool IsExisting { get; private set; }

		public void RegisterAsExisting(int oid)
		{
			IsExisting = true;
			OID = oid;
		}
	}
}
