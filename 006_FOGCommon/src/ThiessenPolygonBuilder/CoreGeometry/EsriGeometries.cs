/*
 * Wraps ArcObjects points, polygons and polylines behind the engine geometry types used by the
 * Thiessen polygon builder. Each wrapper keeps its ArcObjects shape in InternalShape and forwards
 * queries and topological work to it through interface casts such as ITopologicalOperator and
 * IRelationalOperator. Any engine geometry passed in is cast straight to an Esri wrapper (or to
 * IEsriEngineGeometry to read EsriShape), so a wrapper of another kind throws
 * InvalidCastException. Results are wrapped again through EsriEngineGeometryFactory.EsriDefault or
 * EngineGeometryFactory.Default. Several getters hand back a cached object (the extent, a
 * polyline's end points, a static closest point) that the next call overwrites, so callers must
 * read it before calling again.
 */
using System;
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    /// <summary>
    /// Point wrapper; equality and hashing go by the X and Y of the wrapped IPoint.
    /// </summary>
    public class EsriEnginePoint : EnginePoint, IEsriEngineGeometry
    {
        /// <summary>
        /// One Extent per wrapper, created on first use and refilled on every ShapeExtent call, so
        /// an extent returned earlier changes when the getter is read again.
        /// </summary>
        private Extent m_extent;

        #region members

        /// <summary>
        /// X and Y read this without a null check, so they throw while it is unset.
        /// </summary>
        public IPoint InternalShape { get; set; }

        /// <summary>
        /// Takes an ArcObjects spatial reference directly; the override further down unwraps an
        /// engine spatial reference and does the same.
        /// </summary>
        public void Project(ISpatialReference spatialReference)
        {
            GeometryUtils.Project(InternalShape, spatialReference);
        }

        #endregion

        #region IEngineGeometry Members

        public override Extent ShapeExtent
        {
            get
            {
                // A null shape or a null envelope yields null before the cached Extent is created
                // or touched.
                IEnvelope envelope = InternalShape == null ? null : InternalShape.Envelope;
                if (envelope == null)
                {
                    return null;
                }
                if (m_extent == null)
                {
                    m_extent = new Extent();
                }
                // Copies the four bounds out of the envelope, so later changes to the shape show
                // up only on the next call to this getter.
                m_extent.XMax = envelope.XMax;
                m_extent.XMin = envelope.XMin;
                m_extent.YMax = envelope.YMax;
                m_extent.YMin = envelope.YMin;
                return m_extent;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return GeometryUtils.IsNullOrEmpty(InternalShape);
            }
        }

        public override IEngineGeometry CreateClone()
        {
            // Passes the result of GeometryUtils.CreateCopy to the factory, which returns a new
            // wrapper rather than this one.
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(InternalShape));
        }

        #endregion

        #region IEnginePoint Members

        public override double X
        {
            get { return InternalShape.X; }
        }

        public override double Y
        {
            get { return InternalShape.Y; }
        }

        #endregion

        #region IEsriEnginePoint Members

        IGeometry IEsriEngineGeometry.EsriShape
        {
            get { return InternalShape; }
        }

        #endregion

        /// <summary>
        /// Accepts any IEnginePoint and compares coordinates with exact double equality and no
        /// tolerance, so (1.0, 2.0) does not equal (1.0, 2.0000001).
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is IEnginePoint))
            {
                return false;
            }

            IEnginePoint point = (IEnginePoint)obj;
            return this.X == point.X && this.Y == point.Y;
        }

        public override int GetHashCode()
        {
            // XOR of the two coordinate hashes; points with equal X and Y get equal hashes, while
            // swapped coordinates such as (1, 2) and (2, 1) collide.
            return this.X.GetHashCode()^this.Y.GetHashCode();
        }

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }

    /// <summary>
    /// Polygon wrapper; InternalShape stays null until it is assigned or AddRing builds it.
    /// </summary>
    public class EsriEnginePolygon : EnginePolygon, IEsriEngineGeometry
    {
        private Extent m_extent;

        #region members

        public IPolygon InternalShape { get; set; }

        #endregion

        #region IEngineGeometry Members

        public override Extent ShapeExtent
        {
            get
            {
                IEnvelope envelope = InternalShape == null ? null : InternalShape.Envelope;
                if (envelope == null)
                {
                    return null;
                }
                if (m_extent == null)
                {
                    m_extent = new Extent();
                }
                m_extent.XMax = envelope.XMax;
                m_extent.XMin = envelope.XMin;
                m_extent.YMax = envelope.YMax;
                m_extent.YMin = envelope.YMin;
                return m_extent;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return GeometryUtils.IsNullOrEmpty(InternalShape);
            }
        }

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(InternalShape));
        }

        /// <summary>
        /// True whenever the shapes are not disjoint, so sharing a single boundary point already
        /// counts as intersecting.
        /// </summary>
        public override bool IsAnyhowIntersecting(IEngineGeometry geometry)
        {
            IGeometry esriGeometry = ((IEsriEngineGeometry)geometry).EsriShape;
            return !((IRelationalOperator)InternalShape).Disjoint(esriGeometry);
        }

        /// <summary>
        /// A 1-dimensional intersection keeps only the parts of the line inside or on the polygon;
        /// contact at isolated points leaves it empty, so only shared length counts.
        /// </summary>
        public override bool IsStrongOverlapping(IEnginePolyline polyline)
        {
            IPolyline esriLine = ((EsriEnginePolyline)polyline).InternalShape;
            IGeometry geometry = ((ITopologicalOperator)InternalShape).Intersect(esriLine, esriGeometryDimension.esriGeometry1Dimension);
            return !GeometryUtils.IsNullOrEmpty(geometry);
        }

        /// <summary>
        /// Same intersection as IsStrongOverlapping, but the shared part must be a polyline longer
        /// than twice the tolerance: with tolerance 0.5, a shared length of 1.0 gives false and 1.2
        /// gives true.
        /// </summary>
        public bool IsOverlappingWithTolerance(IEnginePolyline polyline, double tolerance)
        {
            IPolyline esriLine = ((EsriEnginePolyline)polyline).InternalShape;
            IGeometry geometry = ((ITopologicalOperator)InternalShape).Intersect(esriLine, esriGeometryDimension.esriGeometry1Dimension);
            if (!GeometryUtils.IsNullOrEmpty(geometry) && geometry is IPolyline && ((IPolyline)geometry).Length > 2 * tolerance)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region IEsriEnginePolygon Members

        IGeometry IEsriEngineGeometry.EsriShape
        {
            get { return InternalShape; }
        }


        #endregion

        public override double Area
        {
            get { return ((IArea)InternalShape).Area; }
        }


        /// <summary>
        /// On the first ring the polygon is created with that ring's spatial reference; later rings
        /// are appended as they are.
        /// </summary>
        public override void AddRing(IEngineRing ring)
        {
            IRing esriRing = ((EsriEngineRing)ring).InternalShape;
            if (InternalShape == null)
            {
                InternalShape = new PolygonClass { SpatialReference = esriRing.SpatialReference };
            }
            ((IGeometryCollection)InternalShape).AddGeometry(esriRing, ref CommonUtils.Missing, ref CommonUtils.Missing);

            // we tell the system that this polygon is known to be simple.
            // (we made sure that the addition operation didn't introduce inconsistencies in the polygon.)
            ((ITopologicalOperator2)this.InternalShape).IsKnownSimple = true;
        }

        /// <summary>
        /// Both inputs are flagged simple so the Union works on them as they stand; the flag is set
        /// on the other polygon too, a side effect on the caller's object. InternalShape must
        /// already exist.
        /// </summary>
        public override void AppendPolygon(IEnginePolygon otherPolygon)
        {
            EsriEnginePolygon esriPolygon = (EsriEnginePolygon)otherPolygon;

            // Set both polygons to be in no need for simplification.
            ((ITopologicalOperator2)InternalShape).IsKnownSimple = true;
            ((ITopologicalOperator2)esriPolygon.InternalShape).IsKnownSimple = true;

            // The union result replaces this wrapper's shape; the other polygon is left as it was
            // apart from its simple flag.
            this.InternalShape = (IPolygon)((ITopologicalOperator)InternalShape).Union(esriPolygon.InternalShape);

            // Set the union result polygon to be in no need for simplification.
            ((ITopologicalOperator2)InternalShape).IsKnownSimple = true;

        }

        /// <summary>
        /// Works on a clone of the segment, so the caller's segment is not the one handed to
        /// GeometryUtils.CreatePolyline. The 1-dimensional result is the part of the segment lying
        /// inside or on the polygon and may be empty.
        /// </summary>
        public override IEnginePolyline Intersect(IEngineSegment segment)
        {
            ITopologicalOperator polygon = (ITopologicalOperator)InternalShape;
            ISegment esriSegment = ((EsriEngineSegment)segment.CreateClone<IEngineSegment>()).InternalShape;
            IPolyline line = GeometryUtils.CreatePolyline(esriSegment);
            IEnginePolyline enginePolyline = EngineGeometryFactory.Default.CreatePolyline();
            ((EsriEnginePolyline) enginePolyline).InternalShape = (IPolyline) polygon.Intersect(line, esriGeometryDimension.esriGeometry1Dimension);
            return enginePolyline;
        }

        public override IEnumerable<IEngineRing> GetExteriorRings()
        {
            // A polygon with no shape yields an empty array instead of throwing.
            if (InternalShape == null) return new IEngineRing[0];

            // The shape is flagged simple before its exterior rings are read, so the ring
            // structure is taken as it is; it relies on the shape having been built by AddRing,
            // Union or Simplify.
            IPolygon4 polygon = (IPolygon4)InternalShape;
            ((ITopologicalOperator2)polygon).IsKnownSimple = true;
            int exteriorRingCount = polygon.ExteriorRingCount;
            IEngineRing[] rings = new IEngineRing[exteriorRingCount];

            // With zero exterior rings the empty array is returned before the ring bag is read.
            if (exteriorRingCount == 0) return rings;

            IGeometryCollection exteriorRingBag = (IGeometryCollection)polygon.ExteriorRingBag;
            for (int i = 0; i < exteriorRingCount; i++)
            {
                rings[i] = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape((IRing)exteriorRingBag.get_Geometry(i));
            }
            return rings;
        }

        /// <summary>
        /// The exterior ring is unwrapped and used to look up its own holes, so pass a ring taken
        /// from GetExteriorRings of this same polygon.
        /// </summary>
        public override IEnumerable<IEngineRing> GetInteriorRings(IEngineRing exteriorRing)
        {
            if (InternalShape == null) return new IEngineRing[0];

            IPolygon4 polygon = (IPolygon4)InternalShape;
            int interiorRingCount = polygon.get_InteriorRingCount(((EsriEngineRing)exteriorRing).InternalShape);
            IEngineRing[] rings = new IEngineRing[interiorRingCount];

            if (interiorRingCount == 0) return rings;

            IGeometryCollection interiorRingBag = (IGeometryCollection)polygon.get_InteriorRingBag(((EsriEngineRing)exteriorRing).InternalShape);
            for (int i = 0; i < interiorRingCount; i++)
            {
                rings[i] = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape((IRing)interiorRingBag.get_Geometry(i));
            }
            return rings;
        }

        public override bool Contains(IEngineGeometry geometry)
        {
            return ((IRelationalOperator)InternalShape).Contains(((IEsriEngineGeometry)geometry).EsriShape);
        }

        /// <summary>
        /// The clip envelope is built in this polygon's spatial reference and snapped to its grid
        /// before the 2-dimensional intersect; the result is wrapped without being simplified.
        /// </summary>
        public override IEnginePolygon Intersect(Extent envelope)
        {
            IEnvelope boundsEnvelope = GeometryUtils.CreateEnvelope(envelope.XMin, envelope.YMin, envelope.XMax, envelope.YMax, InternalShape.SpatialReference);
            boundsEnvelope.SnapToSpatialReference();

            ITopologicalOperator topologicalShape = (ITopologicalOperator)InternalShape;
            IPolygon geometry = (IPolygon) topologicalShape.Intersect(boundsEnvelope, esriGeometryDimension.esriGeometry2Dimension);
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(geometry);
        }

        /// <summary>
        /// Replaces InternalShape with the object that GeometryUtils.Simplify returns.
        /// </summary>
        public override void Simplify()
        {
            InternalShape = GeometryUtils.Simplify(InternalShape, true);
        }

        /// <summary>
        /// Leaves this polygon unchanged and returns a new wrapper; an empty intersection is
        /// wrapped too and skips simplification.
        /// </summary>
        public override IEnginePolygon Intersect(IEnginePolygon polygon)
        {
            IPolygon intersectResult = IntersectWithInternalShapeSafe(((EsriEnginePolygon)polygon).InternalShape);
            if (!GeometryUtils.IsNullOrEmpty(intersectResult))
            {
                GeometryUtils.Simplify(intersectResult, true);
            }
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(intersectResult);
        }

        /// <summary>
        /// Unlike Intersect(IEnginePolygon), this replaces this polygon's own shape with the
        /// intersection; it is simplified only when something remains.
        /// </summary>
        public override void ClipBy(IEnginePolygon polygon)
        {
            InternalShape = IntersectWithInternalShapeSafe(((EsriEnginePolygon)polygon).InternalShape);
            if (!IsEmpty)
            {
                Simplify();
            }
        }

        /// <summary>
        /// One direct attempt; any exception sends the call on to
        /// HandleErroneousGeometryIntersection, so up to six attempts are made in all.
        /// </summary>
        private IPolygon IntersectWithInternalShapeSafe(IPolygon polygon)
        {
            try
            {
                return (IPolygon)((ITopologicalOperator)InternalShape).Intersect(polygon, esriGeometryDimension.esriGeometry2Dimension);
            }
            catch
            {
                //try 5 times to succeed with the intersection operation, if shown 'sporadic' ERRORs 
                return HandleErroneousGeometryIntersection(polygon);
            }
        }

        /// <summary>
        /// Each failed attempt stores its exception and waits 100 ms, including after the fifth, so
        /// a full failure adds about 500 ms before throwing.
        /// </summary>
        private IPolygon HandleErroneousGeometryIntersection(IPolygon polygon)
        {
            //try 5 times to succeed with the intersection operation, if shown 'sporadic' ERRORs 
            Exception exception=null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    return (IPolygon)((ITopologicalOperator)InternalShape).Intersect(polygon, esriGeometryDimension.esriGeometry2Dimension);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
            }
            // Only the exception from the last attempt is kept, as the inner exception.
            throw new Exception("Can't intersect geometries", exception);
        }

        #region IEnginePolygon Members

        /// <summary>
        /// Reads the shape without a null check, unlike GetExteriorRings.
        /// </summary>
        public override bool HasExteriorRings
        {
            get { return InternalShape.ExteriorRingCount > 0; }
        }

        public override bool IsClosed
        {
            get { return InternalShape.IsClosed; }
        }

        #endregion

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }

    /// <summary>
    /// Polyline wrapper; FromPoint, ToPoint and GetSelfDisposableClosestCurvePoint return reused
    /// point objects rather than new ones.
    /// </summary>
    public class EsriEnginePolyline : EnginePolyline, IEsriEngineGeometry
    {
        private Extent m_extent;
        /// <summary>
        /// Per-instance end-point wrappers created once and rebound to the current end point on
        /// every access.
        /// </summary>
        private IEnginePoint m_from;
        private IEnginePoint m_to;
       
        /// <summary>
        /// Static, so shared by every polyline: it is created with the spatial reference of the
        /// first polyline that asks for it, and each call on any polyline overwrites it.
        /// </summary>
        private static IEnginePoint m_selfDisposablePoint;

        #region members

        public IPolyline InternalShape { get; set; }

        #endregion

        #region IEngineGeometry Members

        public override Extent ShapeExtent
        {
            get
            {
                IEnvelope envelope = InternalShape == null ? null : InternalShape.Envelope;
                if (envelope == null)
                {
                    return null;
                }
                if (m_extent == null)
                {
                    m_extent = new Extent();
                }
                m_extent.XMax = envelope.XMax;
                m_extent.XMin = envelope.XMin;
                m_extent.YMax = envelope.YMax;
                m_extent.YMin = envelope.YMin;
                return m_extent;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return GeometryUtils.IsNullOrEmpty(InternalShape);
            }
        }

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(InternalShape));
        }

        #endregion

        #region IEngineSegment Members

        /// <summary>
        /// An empty or unset shape gives length 0 instead of an error.
        /// </summary>
        public override double Length
        {
            get 
            {
                if (!IsEmpty)
                {
                    return InternalShape.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// The same m_from object is returned each time with its InternalShape rebound, so a point
        /// returned earlier follows later calls; the cast requires the default factory to produce
        /// EsriEnginePoint.
        /// </summary>
        public override IEnginePoint FromPoint
        {
            get 
            {
                if (m_from == null)
                {
                    m_from = EngineGeometryFactory.Default.CreatePoint();
                }
                ((EsriEnginePoint)m_from).InternalShape = InternalShape.FromPoint;
                return m_from;
            }
        }

        /// <summary>
        /// Same reuse as FromPoint, with m_to and the shape's ToPoint.
        /// </summary>
        public override IEnginePoint ToPoint
        {
            get 
            {
                if (m_to == null)
                {
                    m_to = EngineGeometryFactory.Default.CreatePoint();
                }
                ((EsriEnginePoint)m_to).InternalShape = InternalShape.ToPoint;
                return m_to;
            }
        }

        #endregion

        #region IEsriEngineSegment Members

        /// <summary>
        /// A shape that is not an ISegmentCollection yields an empty list.
        /// </summary>
        public override IEnumerable<IEngineSegment> ToSegments()
        {
            List<IEngineSegment> segments = new List<IEngineSegment>();
            ISegmentCollection esriSegments = InternalShape as ISegmentCollection;
            if (esriSegments == null)
            {
                return segments;
            }

            for (int i = 0, segmentCount = esriSegments.SegmentCount; i < segmentCount; i++)
            {
                // A segment that is not an ILine becomes null here; only segments whose wrapper
                // reports non-empty are kept.
                ILine esriLine = esriSegments.get_Segment(i) as ILine;
                IEngineSegment line = EngineGeometryFactory.Default.CreateSegment();
                ((EsriEngineSegment) line).InternalShape = esriLine;
                if (!line.IsEmpty)
                {
                    segments.Add(line);
                }
            }
            return segments;
        }

        #endregion

        /// <summary>
        /// False for null or for a polyline that is not an Esri wrapper; otherwise
        /// GeometryUtils.Equals compares the two shapes.
        /// </summary>
        public override bool IsEqualToPolyline(IEnginePolyline otherPolyline)
        {
            if (otherPolyline == null || !(otherPolyline is EsriEnginePolyline))
            {
                return false;
            }

            return GeometryUtils.Equals(((EsriEnginePolyline)otherPolyline).InternalShape, this.InternalShape);
        }

        /// <summary>
        /// Splits the polyline in place only when the point lies farther than the tolerance from
        /// both ends, measured along the curve: for length 10 and tolerance 0.1, a point at 5
        /// splits it, one at 0.05 does not.
        /// </summary>
        public void SplitAtPointIfRequired(IPoint point, double tolerance)
        {
            bool insertedNew;
            int newPartIndex;
            int newSegmentIndex;
            double distanceAlongCurve = GeometryUtils.GetDistanceAlongCurve(this.InternalShape, point, false);

            if (distanceAlongCurve > tolerance && (this.InternalShape.Length - distanceAlongCurve) > tolerance)
            {
                // The point is projected onto the line and a new part is created there; the out
                // values reporting the new indices are not used.
                InternalShape.SplitAtPoint(point, true, true, out insertedNew, out newSegmentIndex, out newPartIndex);
            }
        }

        public override void SplitAtPointIfRequired(IEnginePoint point, double tolerance)
        {
            SplitAtPointIfRequired(((EsriEnginePoint)point).InternalShape, tolerance);
        }

        /// <summary>
        /// An iterator, so the 0-dimensional intersection is computed only when enumeration starts;
        /// a result may be one IPoint or a point collection, and each point is wrapped separately.
        /// </summary>
        public override IEnumerable<IEnginePoint> GetCrossingPoints(IEnginePolyline other)
        {
            ITopologicalOperator polygon = (ITopologicalOperator)this.InternalShape;
            IGeometry intersection = polygon.Intersect(((EsriEnginePolyline)other).InternalShape, esriGeometryDimension.esriGeometry0Dimension);

            if (!GeometryUtils.IsNullOrEmpty(intersection))
            {
                if (intersection is IPoint)
                {
                    yield return ConvertToEnginePoint((IPoint) intersection);
                }
                else if (intersection is IPointCollection)
                {
                    IPointCollection intersectionPoints = (IPointCollection)intersection;
                    int pointCount = intersectionPoints.PointCount;
                    for (int i = 0; i < pointCount; i++)
                    {
                        IPoint intersectionPoint = intersectionPoints.get_Point(i);
                        yield return ConvertToEnginePoint(intersectionPoint);
                    }
                }
            }
            yield break;
        }

        private IEnginePoint ConvertToEnginePoint(IPoint esriPoint)
        {
            IEnginePoint enginePoint = EngineGeometryFactory.Default.CreatePoint();
            ((EsriEnginePoint)enginePoint).InternalShape = esriPoint;
            return enginePoint;
        }

        /// <summary>
        /// A fresh point in this polyline's spatial reference is filled in by GetDistanceToCurve,
        /// which also supplies the distance.
        /// </summary>
        public override IEnginePoint GetClosestCurvePoint(IEnginePoint point, out double distance)
        {
            IPoint curvePoint = new PointClass { SpatialReference = this.InternalShape.SpatialReference };
            distance = GeometryUtils.GetDistanceToCurve(this.InternalShape, ((EsriEnginePoint)point).InternalShape, curvePoint);
            return ConvertToEnginePoint(curvePoint);
        }

        /// <summary>
        /// Avoids creating a point per call by reusing the static point, so the result must be read
        /// before the next call on any polyline.
        /// </summary>
        public override IEnginePoint GetSelfDisposableClosestCurvePoint(IEnginePoint point, out double distance)
        {
            if (m_selfDisposablePoint == null)
            {
                m_selfDisposablePoint = ConvertToEnginePoint(new PointClass { SpatialReference = this.InternalShape.SpatialReference });
            }

            distance = GeometryUtils.GetDistanceToCurve(this.InternalShape, ((EsriEnginePoint)point).InternalShape, ((EsriEnginePoint)m_selfDisposablePoint).InternalShape);
            return m_selfDisposablePoint;
        }

        /// <summary>
        /// False for a shape that is not a segment collection; true only when exactly one segment
        /// is present.
        /// </summary>
        public override bool IsConsistingOfSingleSegment
        {
            get
            {
                ISegmentCollection esriSegments = this.InternalShape as ISegmentCollection;

                if (esriSegments == null) return false;

                return esriSegments.SegmentCount == 1;
            }
        }

        /// <summary>
        /// The buffer polygon is placed in a new polygon wrapper from the default factory, which
        /// must produce EsriEnginePolygon for the cast to succeed.
        /// </summary>
        public override IEnginePolygon Buffer(double distance)
        {
            IPolygon polygon = (IPolygon)((ITopologicalOperator)InternalShape).Buffer(distance);
            IEnginePolygon newPolygon = EngineGeometryFactory.Default.CreatePolygon();
            ((EsriEnginePolygon) newPolygon).InternalShape = polygon;
            return newPolygon;
        }

        /// <summary>
        /// Relies on the ArcObjects Crosses relation, which differs from merely touching or
        /// overlapping.
        /// </summary>
        public override bool IsCrossingPolyline(IEnginePolyline otherPolyline)
        {
            IPolyline polyline = ((EsriEnginePolyline) otherPolyline).InternalShape;
            return (((IRelationalOperator)InternalShape).Crosses(polyline));
        }

        /// <summary>
        /// Explicit implementation that lets other wrappers read this shape through the
        /// IEsriEngineGeometry cast.
        /// </summary>
        IGeometry IEsriEngineGeometry.EsriShape
        {
            get { return this.InternalShape; }
        }

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }
}
