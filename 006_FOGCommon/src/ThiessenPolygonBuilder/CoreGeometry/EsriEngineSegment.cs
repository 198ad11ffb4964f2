/*
 * Wraps an ArcObjects ISegment as an EngineSegment, so the Thiessen engine can read endpoints,
 * measure distances, locate points along the segment and split it. Endpoint getters hand out
 * cached wrappers that are re-pointed on each read. Distance queries go through one static scratch
 * point shared by all instances. Points returned by the locate methods share the segment's spatial
 * reference and are snapped to it.
 */
namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    using ESRI.ArcGIS.Geometry;

    using Thiessen.Core.Classic.Diagrams;
    using Thiessen.Core.Classic.Fortune;
    using Thiessen.CoreGeometry;

    public class EsriEngineSegment : EngineSegment, IEsriEngineGeometry
    {
        /// <summary>
        /// Cached wrappers handed out by FromPoint and ToPoint; each read re-points them at the
        /// segment's current endpoint.
        /// </summary>
        private IEnginePoint m_from;
        private IEnginePoint m_to;
        
        private Extent m_extent;

        /// <summary>
        /// Shared by every segment so distance queries do not allocate a point per call.
        /// </summary>
        private static IPoint m_selfDisposableDistancePoint;

        public ISegment InternalShape { get; set; }

        public override IEnginePoint FromPoint
        {
            get
            {
                // The wrapper is created once per segment; later reads return the same object with
                // a refreshed InternalShape.
                if (this.m_from == null)
                {
                    this.m_from = EngineGeometryFactory.Default.CreatePoint();
                }

                ((EsriEnginePoint)this.m_from).InternalShape = this.InternalShape.FromPoint;

                return this.m_from;
            }
            set
            {
                // Setting writes the wrapped IPoint into the segment; the value must be an
                // EsriEnginePoint.
                this.InternalShape.FromPoint = ((EsriEnginePoint)value).InternalShape;
            }
        }

        public override IEnginePoint ToPoint
        {
            get
            {
                if (this.m_to == null)
                {
                    this.m_to = EngineGeometryFactory.Default.CreatePoint();
                }

                ((EsriEnginePoint)this.m_to).InternalShape = this.InternalShape.ToPoint;

                return this.m_to;
            }
            set
            {
                this.InternalShape.ToPoint = ((EsriEnginePoint)value).InternalShape;
            }
        }
        public override Extent ShapeExtent
        {
            get
            {
                IEnvelope envelope = this.InternalShape?.Envelope;
                if (envelope == null)
                {
                    return null;
                }

                if (this.m_extent == null)
                {
                    this.m_extent = new Extent();
                }

                this.m_extent.XMax = envelope.XMax;
                this.m_extent.XMin = envelope.XMin;
                this.m_extent.YMax = envelope.YMax;
                this.m_extent.YMin = envelope.YMin;

                // The same Extent instance is returned each time, with fresh bounds.
                return this.m_extent;
            }
        }

        public override bool IsEmpty => GeometryUtils.IsNullOrEmpty(this.InternalShape);

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(this.InternalShape));
        }

        /// <summary>
        /// A segment with no shape reports length 0 instead of throwing.
        /// </summary>
        public override double Length => this.InternalShape == null ? 0d : this.InternalShape.Length;

        public override double GetDistanceToPoint(FortuneVector point)
        {
            return this.GetDistanceToPoint(point.X, point.Y);
        }

        public override double GetDistanceToPoint(IEnginePoint point)
        {
            return this.GetDistanceToPoint(point.X, point.Y);
        }

        private double GetDistanceToPoint(double x, double y)
        {
            // The point is created on first use, or again if it is empty.
            if (GeometryUtils.IsNullOrEmpty(m_selfDisposableDistancePoint))
            {
                m_selfDisposableDistancePoint = GeometryUtils.CreatePoint(x, y, this.InternalShape.SpatialReference);
            }

            // Spatial reference and coordinates are reset on every call, because the query below
            // also writes the nearest point back into this same object.
            m_selfDisposableDistancePoint.SpatialReference = this.InternalShape.SpatialReference;
            m_selfDisposableDistancePoint.PutCoords(x, y);

            double relativeLocation = 0d;
            double distance = 0d;
            bool rightDistance = false;
            // esriNoExtension measures to the segment itself, not its infinite line. The point is
            // passed both as the query point and as the output point. Only distance is used.
            this.InternalShape.QueryPointAndDistance(esriSegmentExtension.esriNoExtension, m_selfDisposableDistancePoint, false, m_selfDisposableDistancePoint, ref relativeLocation, ref distance, ref rightDistance);

            return distance;
        }

        public override IEnginePoint CreateCompatiblePoint()
        {
            // The point sits at the origin and shares the segment's spatial reference, ready for
            // callers to set coordinates.
            IPoint point = new PointClass { X = 0, Y = 0};
            point.SpatialReference = this.InternalShape.SpatialReference;

            return ConvertToEnginePoint(point);
        }

        public override IEnginePoint GetPointAtAbsoluteDistance(double distance)
        {
            IPoint point = new PointClass { SpatialReference = this.InternalShape.SpatialReference};
            // false means distance is in length units from FromPoint, with no extension past the
            // endpoints.
            this.InternalShape.QueryPoint(esriSegmentExtension.esriNoExtension, distance, false, point);
            // Snapping keeps coordinates on the spatial reference's resolution grid.
            point.SnapToSpatialReference();

            return ConvertToEnginePoint(point);
        }

        private IEnginePoint ConvertToEnginePoint(IPoint esriPoint)
        {
            IEnginePoint enginePoint = EngineGeometryFactory.Default.CreatePoint();
            ((EsriEnginePoint)enginePoint).InternalShape = esriPoint;

            return enginePoint;
        }

        public override IEnginePoint GetPointAtRelativeDistance(double distance)
        {
            IPoint point = new PointClass { SpatialReference = this.InternalShape.SpatialReference};
            // true makes distance a ratio of length, for example 0.5 on a segment of length 10
            // gives the point 5 units from FromPoint.
            this.InternalShape.QueryPoint(esriSegmentExtension.esriNoExtension, distance, true, point);
            point.SnapToSpatialReference();

            return ConvertToEnginePoint(point);
        }

        /// <summary>
        /// Only straight ILine segments count; curves do not.
        /// </summary>
        public override bool IsLineSegment => this.InternalShape is ILine;

        IGeometry IEsriEngineGeometry.EsriShape => this.InternalShape;

        public override void SplitAtAbsoluteDistance(double distance, out IEngineSegment fromSegment, out IEngineSegment toSegment)
        {
            ISegment esriFromSegment, esriToSegment;
            // Absolute distance in length units, for example splitting a length-10 segment at 4
            // gives pieces of length 4 and 6.
            this.InternalShape.SplitAtDistance(distance, false, out esriFromSegment, out esriToSegment);
            fromSegment = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(esriFromSegment);
            toSegment = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(esriToSegment);
        }

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(this.InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }
}
