using System;
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.DorneTia.Catchment.Construction
{
    /// <summary>
    /// Builds a two-point polyline from an area's runoff source to its connection point, with both
    /// ends projected to OutputSpatialReference.
    /// </summary>
    public class HeSingleConnectionGeometryBuilder : IHeSingleConnectionGeometryBuilder
    {
        public ISpatialReference OutputSpatialReference { get; set; }

        /// <summary>
        /// Creates the connection geometry.
        /// 
        /// Returns an empty polyline in case either of the input geometries is null or empty.
        /// </summary>
        /// <param name="connectionPointGeometry">The connection point geometry.</param>
        /// <param name="catchmentOrSiteGeometry">The catchment or site geometry.</param>
        /// <returns></returns>
        public IGeometry CreateConnectionGeometry(IGeometry connectionPointGeometry,
            IGeometry catchmentOrSiteGeometry)
        {
            // A null or empty input gives an empty polyline, not an exception, and it still
            // carries OutputSpatialReference.
            if (GeometryUtils.IsNullOrEmpty(connectionPointGeometry) ||
                GeometryUtils.IsNullOrEmpty(catchmentOrSiteGeometry))
                return GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolyline,
                                                         OutputSpatialReference);

            // Both simplify methods return a new point (a midpoint or a copy), so projecting it in
            // place leaves the caller's geometries unchanged.
            IPoint connectionPoint = (IPoint)(SimplifyConnectionPointGeometry(connectionPointGeometry));
            GeometryUtils.Project(connectionPoint, OutputSpatialReference);

            IPoint runoffSource =
                (IPoint)(SimplifyRunoffSourceGeometry(catchmentOrSiteGeometry));
            GeometryUtils.Project(runoffSource, OutputSpatialReference);

            // The line always runs from the runoff source to the connection point.
            return GeometryUtils.CreatePolyline(new[] { runoffSource, connectionPoint });
        }

        /// <summary>
        /// Simplifies the geometry of the connection point for creating the connection geometry.
        /// </summary>
        /// <param name="connectionPointGeometry">The connection point geometry.</param>
        /// <returns></returns>
        public IGeometry SimplifyConnectionPointGeometry(IGeometry connectionPointGeometry)
        {
            IPoint projectedConnectionPoint;

            // A curve gives the point halfway along its length, because the ratio is 0.5 and
            // asRatio is true; for an 80 m pipe that is the point at 40 m.
            if (connectionPointGeometry is ICurve)
            {
                var curve = connectionPointGeometry as ICurve;
                projectedConnectionPoint = new PointClass();
                curve.QueryPoint(esriSegmentExtension.esriNoExtension,
                                 0.5,
                                 true,
                                 projectedConnectionPoint);
            }
            else if (connectionPointGeometry is IPoint)
            {
                projectedConnectionPoint =
                    GeometryUtils.CreateCopy((IPoint)(connectionPointGeometry));
            }
            else
            {
                // Any geometry that is neither a curve nor a point is rejected.
                throw new ArgumentException("Enexpected geometry type", "connectionPointGeometry");
            }
            return projectedConnectionPoint;
        }

        /// <summary>
        /// Simplifies the geometry of the runoff source for creating the connection geometry.
        /// </summary>
        /// <param name="catchmentOrSiteGeometry">The catchment or site geometry.</param>
        /// <returns></returns>
        public IGeometry SimplifyRunoffSourceGeometry(IGeometry catchmentOrSiteGeometry)
        {
            IPoint projectedRunoffSource;

            if (catchmentOrSiteGeometry is IPolygon)
            {
                // The zero-area test is an exact comparison. For a cut lug from (0,0) to (10,4),
                // the source is (5,2).
                if (((IArea)catchmentOrSiteGeometry).Area == 0)
                {
                    // cut lug (polygon with height=0) geometry: use middle of bottom line
                    var cutLug = catchmentOrSiteGeometry as IPolygon;
                    IEnvelope cutLugExtent = cutLug.Envelope;
                    projectedRunoffSource = GeometryUtils.CreatePoint(
                        cutLugExtent.XMin + (cutLugExtent.XMax - cutLugExtent.XMin) / 2,
                        cutLugExtent.YMin + (cutLugExtent.YMax - cutLugExtent.YMin) / 2,
                        cutLug.SpatialReference);
                }
                else
                {
                    // regular catchment geometry (polygon): use centroid
                    projectedRunoffSource = ((IArea)catchmentOrSiteGeometry).Centroid;
                }
            }
            else if (catchmentOrSiteGeometry is IPoint)
            {
                projectedRunoffSource =
                    GeometryUtils.CreateCopy((IPoint)catchmentOrSiteGeometry);
            }
            else
            {
                // Only polygons and points are accepted as runoff sources.
                throw new ArgumentException("Enexpected geometry type",
                                            "catchmentOrSiteGeometry");
            }

            return projectedRunoffSource;
        }
    }
}
