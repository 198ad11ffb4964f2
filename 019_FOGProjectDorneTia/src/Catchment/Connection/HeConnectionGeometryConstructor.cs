/*
 * Builds the straight line between a runoff source and its target for the connection-lines
 * element. Each geometry is reduced to one representative point by CreateSimplifiedGeometry. The
 * two points form a two-vertex polyline that runs from target to source. If either input is null
 * or empty, an empty polyline in the connection lines' spatial reference is returned instead of
 * throwing.
 */
using System;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Connection
{
    public class HeConnectionGeometryConstructor
    {
        public IFogStructure Structure { get; set; }

        public HeConnectionGeometryConstructor(IFogStructure structure)
        {
            if (structure == null)
            {
                throw new ArgumentNullException("structure");
            }

            Structure = structure;
        }

        public IGeometry CreateConnectionGeometry(IGeometry sourceGeometry, IGeometry targetGeometry)
        {
            ISpatialReference outputSpatialReference =
                Structure[HeStructureConstants.ConnectionLines.ELEMENT_NAME].ESRISpatialReference;

            if (GeometryUtils.IsNullOrEmpty(sourceGeometry) ||
                GeometryUtils.IsNullOrEmpty(targetGeometry))
            {
                IGeometry emptyPolyline = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolyline,
                    outputSpatialReference);

                return emptyPolyline;
            }

            IPoint sourcePointOutputSpatialReference = this.CreateSimplifiedGeometry(sourceGeometry);
            FOG.Common.GeometryUtils.Project(sourcePointOutputSpatialReference, outputSpatialReference);

            IPoint targetPointOutputSpatialReference = this.CreateSimplifiedGeometry(targetGeometry);
            FOG.Common.GeometryUtils.Project(targetPointOutputSpatialReference, outputSpatialReference);

            return GeometryUtils.CreatePolyline(new IPoint[] {
                targetPointOutputSpatialReference,
                sourcePointOutputSpatialReference
            });
        }

        /// <summary>
        /// Picks a point by geometry type: the centroid of a polygon, the point halfway along a
        /// curve, or a copy of a point. Null or empty input throws ArgumentNullException, and any
        /// other type throws ArgumentException.
        /// </summary>
        public IPoint CreateSimplifiedGeometry(IGeometry originalGeometry)
        {
            if (GeometryUtils.IsNullOrEmpty(originalGeometry))
            {
                throw new ArgumentNullException("originalGeometry");
            }

            if (originalGeometry is IPolygon)
            {
                // Areas smaller than Double.Epsilon count as zero, and the point is then the
                // average of FromPoint and ToPoint. For example, from (0,0) to (4,2) gives (2,1).
                if (Math.Abs(((IArea)originalGeometry).Area) < Double.Epsilon)
                {
                    // Degenerated polygon (a line) is used instead of single point 
                    var polygon = originalGeometry as IPolygon;
                    return GeometryUtils.CreatePoint(
                        (polygon.ToPoint.X + polygon.FromPoint.X) / 2,
                        (polygon.ToPoint.Y + polygon.FromPoint.Y) / 2,
                        polygon.SpatialReference);
                }

                return ((IArea)originalGeometry).Centroid;
            }else if (originalGeometry is ICurve)
            {
                var curve = originalGeometry as ICurve;
                IPoint curveCenterPoint = new PointClass();
                // A distance of 0.5 with asRatio true gives the point halfway along the curve's
                // length, and esriNoExtension keeps that point on the curve.
                curve.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5d, true, curveCenterPoint);

                return curveCenterPoint;
            }
            else if (originalGeometry is IPoint)
            {
                // A point is returned as a new copy rather than as the input instance.
                return GeometryUtils.CreateCopy((IPoint)originalGeometry);
            }
            else
            {
                throw new ArgumentException("Enexpected geometry type", "originalGeometry");
            }
        }
    }
}
