/*
 * Picks the geometry that stands for a site runoff area when distances to connection points are
 * measured. A point input is returned as it is. Centroid positions give the area's centroid, and
 * Boundary positions give the whole geometry. RepresentationPoint positions query
 * RepresentationPointClass for points inside the site and return them as a multipoint.
 * RepresentationPointClass must be set for those positions. DomainExtent is not read here.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public class HeSiteRunoffAreaGeometrySelector
    {
        public SiteFeatureRelativePosition RelativePosition { get; set; }

        public IFeatureClass RepresentationPointClass { get; set; }

        public IEnvelope DomainExtent { get; set; }

        public IGeometry SelectRunoffAreaRepresentationGeometry(IGeometry originalGeometry)
        {
            // A point has no area or centroid, so it is returned for every position before the
            // switch.
            if (originalGeometry is IPoint)
            {
                return originalGeometry;
            }

            switch (RelativePosition)
            {
                case SiteFeatureRelativePosition.CentroidToCentroid:
                case SiteFeatureRelativePosition.CentroidToNearest:
                    // The cast needs an area geometry; any non-point input that is not an area
                    // type throws here.
                    return ((IArea)originalGeometry).Centroid;

                case SiteFeatureRelativePosition.BoundaryToCentroid:
                case SiteFeatureRelativePosition.BoundaryToNearest:
                    return originalGeometry;

                case SiteFeatureRelativePosition.RepresentationPointToCentroid:
                case SiteFeatureRelativePosition.RepresentationPointToNearest:
                    IEnumerable<IPoint> withinPoints = GetWithinPoints(originalGeometry);
                    // GetWithinPoints returns null when it finds no points, so that null is what
                    // CreateMultipoint receives in that case.
                    return GeometryUtils.CreateMultipoint(withinPoints);
            }

            // A position value not listed above yields null.
            return null;
        }

        private IEnumerable<IPoint> GetWithinPoints(IGeometry siteFeatureGeometry)
        {
            ISpatialReference spatialReference = siteFeatureGeometry.SpatialReference;

            List<IPoint> withinPoints = null;

            try
            {
                // Projects the site geometry into the point class's spatial reference so the
                // Contains test compares shapes in the same coordinates.
                var spatialFilter = siteFeatureGeometry.CopyAndProject(RepresentationPointClass.GetSpatialReference());

                var cursor = RepresentationPointClass.PerformSpatialQuery(
                    spatialFilter,
                    esriSpatialRelEnum.esriSpatialRelContains,
                    null);

                using (var searchCursor = FOGCursor.MakeSearchCursor(cursor))
                {
                    foreach (IFeature feature in searchCursor.Features)
                    {
                        // The list is created only when the first feature arrives, so it stays
                        // null if nothing matches.
                        if (withinPoints == null)
                        {
                            withinPoints = new List<IPoint>();
                        }

                        // Each point is projected back into the site geometry's spatial reference,
                        // so the result lines up with the input.
                        IPoint withinPoint = (IPoint)GeometryUtils.Project(feature.ShapeCopy, spatialReference);

                        withinPoints.Add(withinPoint);
                    }
                }
            }
            catch (Exception)
            {

            }

            // Returns null if nothing matched or if the query threw before the first point was
            // added. It returns the points gathered so far if it threw later.
            return withinPoints;
        }
    }
}
