/*
 * Measures the distance between a catchment area geometry and a connection point polyline in the
 * way RelativePosition selects, and returns NaN when no distance applies. Centroid modes take the
 * area's centroid through IArea, so the catchment geometry must be an area type or the cast
 * throws. Modes ending in Centroid reduce the polyline to its midpoint. Modes ending in Nearest
 * measure to the closest part of the polyline. MaxDistance only cuts off results in the two modes
 * that use the midpoint.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public class HeCatchmentDistanceMeasurer
    {
        /// <summary>Gets or sets the relative position.</summary>
        public CatchmentFeatureRelativePosition RelativePosition { get; set; }

        /// <summary>Gets or sets the maximum distance to assign.</summary>
        public double MaxDistance { get; set; }

        public double GetDistanceToConnectionPoint(IGeometry catchmentGeometryForConnectionPoint,
                                                   IPolyline conPointGeometry)
        {
            // Starts as NaN so that a RelativePosition value not handled below falls through to
            // the NaN return.
            double distance = double.NaN;

            switch (RelativePosition)
            {
                case CatchmentFeatureRelativePosition.CentroidToCentroid:
                    IPoint catchmentPoint = ((IArea)catchmentGeometryForConnectionPoint).Centroid;
                    
                    IPoint conPointPoint =
                        GeometryUtils.CreatePoint(0, 0, conPointGeometry.SpatialReference);

                    // With asRatio true, a distance of 0.5 puts the point halfway along the
                    // polyline's length, and esriNoExtension keeps it on the line.
                    conPointGeometry.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, conPointPoint);
                    
                    distance = GeometryUtils.GetDistanceBetweenTwoPoints(catchmentPoint, conPointPoint);
                    break;

                case CatchmentFeatureRelativePosition.CentroidToNearest:
                    IPoint source = ((IArea)catchmentGeometryForConnectionPoint).Centroid;
                    // Gives the shortest distance from the catchment centroid to any point of the
                    // connection polyline.
                    distance = ((IProximityOperator)conPointGeometry).ReturnDistance(source);
                    break;

                case CatchmentFeatureRelativePosition.BoundaryToCentroid:
                    IPoint connectionPointPoint = GeometryUtils.CreatePoint(0, 0, conPointGeometry.SpatialReference);
                    conPointGeometry.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, connectionPointPoint);

                    distance = ((IProximityOperator)catchmentGeometryForConnectionPoint).
                                            ReturnDistance(connectionPointPoint);
                    break;

                case CatchmentFeatureRelativePosition.BoundaryToNearest:
                    // Gives the shortest distance between the catchment boundary or area and the
                    // whole polyline.
                    distance = ((IProximityOperator)catchmentGeometryForConnectionPoint).
                                            ReturnDistance(conPointGeometry);
                    break;
            }

            if (double.IsNaN(distance))
            {
                return double.NaN;
            }

            // Only the midpoint-based modes are capped. With MaxDistance 50 and a distance of 60,
            // CentroidToCentroid returns NaN, but BoundaryToNearest returns 60.
            switch (RelativePosition)
            {
                case CatchmentFeatureRelativePosition.CentroidToCentroid:
                case CatchmentFeatureRelativePosition.BoundaryToCentroid:

                    if (distance > MaxDistance)
                    {
                        distance = double.NaN;
                    }
                    break;
            }

            return distance;
        }
    }
}
