/*
 * Declares option enumerations for site area assignment, site data location, feature relative
 * positions and site layer lists.
 */
namespace FOG.Project.DorneTia.Catchment
{
	public enum SiteAreaAssignmentMethod { NearestArea, ClosestRepresentationPoints, ThiessenPolygons }
	public enum SiteDataLocation { OutsideCatchment }

	public enum SiteFeatureRelativePosition 
	{ 
		CentroidToCentroid, 
		CentroidToNearest, 
		BoundaryToCentroid, 
		BoundaryToNearest, 
		RepresentationPointToCentroid, 
		RepresentationPointToNearest 
	}

	/// <summary>
	/// Uses the same values 0 to 3 as SiteFeatureRelativePosition, member for member, so a cast
	/// between the two enums keeps those names.
	/// </summary>
	public enum CatchmentFeatureRelativePosition 
	{ 
		CentroidToCentroid, 
		CentroidToNearest, 
		BoundaryToCentroid, 
		BoundaryToNearest 
	}

	public enum SiteLayerListType { All, NonSanitary, Sanitary, Custom }
}
