/*
 * A manhole in a longitudinal profile, with its position, geometry, top and bottom levels and
 * their measurement statuses, and the pipes inside it. Every level and status has a Changed twin,
 * used alongside IsChanged, the Rallback calls and AcceptChanges or DeclineChanges. The Set
 * overloads fill the main values in one call.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
	public interface IManholeObject : IConstructObject, IFogNetworkPathManhole, INetworkIdentifiableEx, INetworkIdentifiable
	{
		IPoint2D GeographicCoordinate { get; set; }

    IGeometry AssociatedGeometry { get; set; }

    double TopLevel { get; set; }

		double BottomLevel { get; set; }

		fogMeasurementTypes TopLevelStatus { get; set; }

		fogMeasurementTypes BottomLevelStatus { get; set; }

		double FixUpX { get; set; }

		bool IsChanged { get; set; }

		double ChangedTopLevel { get; set; }

		double ChangedBottomLevel { get; set; }

		fogMeasurementTypes ChangedTopLevelStatus { get; set; }

		fogMeasurementTypes ChangedBottomLevelStatus { get; set; }

    IPipeInManholeArray PipesInManhole { get; }

		/// <summary>
		/// Read-only level limits, given for both the original levels and the changed ones.
		/// </summary>
		double TopLevelMax { get; }

		double BottomLevelMin { get; }

		double ChangedTopLevelMax { get; }

		double ChangedBottomLevelMin { get; }

		void RallbackTopLevel();

		void RallbackBottomLevel();

		bool AcceptChanges();

		bool DeclineChanges();

		/// <summary>
		/// This overload also sets the OID and the geographic coordinate; the one below sets only
		/// the ID, the levels and the statuses.
		/// </summary>
		void Set(int oid,
			   string id,
			   IPoint2D geographicCoordinate,
			   double topLevel,
			   double bottomLevel,
			   fogMeasurementTypes topLevelStatus,
			   fogMeasurementTypes bottomLevelStatus);

		void Set(string id,
			   double topLevel,
			   double bottomLevel,
			   fogMeasurementTypes topLevelStatus,
			   fogMeasurementTypes bottomLevelStatus);
  }
}
