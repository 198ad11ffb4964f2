/*
 * Measures how far a site runoff area's representation geometry is from a connection point
 * polyline. GetConnectionPointGeometry first reduces the polyline to its midpoint for the
 * positions ending in Centroid, and otherwise keeps the whole line. CentroidToCentroid needs both
 * geometries to be points. The other listed positions use the representation geometry's proximity
 * operator, so it may be a point, polygon or multipoint. A position not listed returns NaN.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public class HeSiteRunoffAreaDistanceMeasurer
    {
        public SiteFeatureRelativePosition RelativePosition { get; set; }

        public double GetDistanceToConnectionPoint(IGeometry catchmentRepresentationGeometry,
                                                   IPolyline conPointGeometry)
        {
            IGeometry point = GetConnectionPointGeometry(conPointGeometry);

            switch (RelativePosition)
            {
                // src is point, conPoint is point
                case SiteFeatureRelativePosition.CentroidToCentroid:
                    // Both casts need points: the representation geometry must already be a point,
                    // and this position always gets the midpoint from GetConnectionPointGeometry.
                    return GeometryUtils.GetDistanceBetweenTwoPoints((IPoint) catchmentRepresentationGeometry,
                                                                     (IPoint) point);
                // src is point, conPoint is point too, positions are different in name but represent the same behavior
                case SiteFeatureRelativePosition.CentroidToNearest:
                case SiteFeatureRelativePosition.BoundaryToCentroid:
                case SiteFeatureRelativePosition.BoundaryToNearest:
                case SiteFeatureRelativePosition.RepresentationPointToCentroid:
                case SiteFeatureRelativePosition.RepresentationPointToNearest:

                    // For example, BoundaryToNearest measures from a polygon to the whole
                    // polyline, while RepresentationPointToCentroid measures from a multipoint to
                    // the line's midpoint.
                    return ((IProximityOperator) catchmentRepresentationGeometry).ReturnDistance(point);
            }

            return double.NaN;
        }
        
        /// <summary>
        /// Returns the midpoint for the three positions that target a centroid, and returns the
        /// unchanged polyline for every other position.
        /// </summary>
        private IGeometry GetConnectionPointGeometry(IPolyline conPointGeometry)
        {
            switch (RelativePosition)
            {
                case SiteFeatureRelativePosition.CentroidToCentroid:
                case SiteFeatureRelativePosition.BoundaryToCentroid:
                case SiteFeatureRelativePosition.RepresentationPointToCentroid:
                    IPoint pt = GeometryUtils.CreatePoint(0, 0, conPointGeometry.SpatialReference);
                    // A ratio of 0.5 places the point halfway along the line's length.
                    conPointGeometry.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, pt);

                    return pt;
            }

            return conPointGeometry;
        }
    }
}
