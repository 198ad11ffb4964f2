/*
 * Adapts an ArcObjects IRing to the engine's EngineRing abstraction, so the Thiessen code can
 * query and edit rings without touching ArcObjects types. Results are wrapped through
 * EsriEngineGeometryFactory. Incoming engine segments, paths, points and spatial references are
 * cast to their Esri counterparts, which means arguments must come from the same Esri factory.
 * Most members dereference InternalShape directly, so it must be set before use.
 */
namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    using System.Collections.Generic;
    using System.Linq;

    using ESRI.ArcGIS.Geometry;

    using Thiessen.Core.Classic.Diagrams;
    using Thiessen.CoreGeometry;

    public class EsriEngineRing : EngineRing
    {
        /// <summary>
        /// One Extent object is reused for every ShapeExtent call on this ring.
        /// </summary>
        private Extent m_extent;
        /// <summary>
        /// Static scratch point shared by all rings; it is created on the first distance query and
        /// serves as the output point of GetDistanceToCurve.
        /// </summary>
        private static Thiessen.CoreGeometry.IEnginePoint m_selfDisposablePoint;

        public IRing InternalShape { get; set; }

        public override Extent ShapeExtent
        {
            get
            {
                // A null shape gives a null extent rather than an empty one.
                IEnvelope envelope = this.InternalShape?.Envelope;
                if (envelope == null)
                {
                    return null;
                }

                if (this.m_extent == null)
                {
                    this.m_extent = new Thiessen.Core.Classic.Diagrams.Extent();
                }

                // The fields are overwritten on each call, so a caller that kept an earlier result
                // sees the current envelope.
                this.m_extent.XMax = envelope.XMax;
                this.m_extent.XMin = envelope.XMin;
                this.m_extent.YMax = envelope.YMax;
                this.m_extent.YMin = envelope.YMin;

                return this.m_extent;
            }
        }

        public override bool IsEmpty => GeometryUtils.IsNullOrEmpty(this.InternalShape);

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(this.InternalShape));
        }


        public override IEnumerable<IEngineSegment> ToSegments()
        {
            var segments = new List<IEngineSegment>();

            // A shape that is not a segment collection, including null, yields an empty list.
            if (!(this.InternalShape is ISegmentCollection ringSegmentsCollection))
            {
                return segments;
            }

            for (int segmentIndex = 0, segmentCount = ringSegmentsCollection.SegmentCount; segmentIndex < segmentCount; segmentIndex++)
            {
                // Segments that are not ILine come out null here and rely on the IsEmpty check
                // below to be left out.
                var seg = ringSegmentsCollection.Segment[segmentIndex] as ILine;
                var engineSegment = EngineGeometryFactory.Default.CreateSegment();
                ((EsriEngineSegment)engineSegment).InternalShape = seg;
                
                if (!engineSegment.IsEmpty)
                {
                    segments.Add(engineSegment);
                }
            }

            return segments;
        }

        public override void ReplaceSegment(int segmentIndex, params IEngineSegment[] newSegments)
        {
            IGeometryBridge geometryBridge = (IGeometryBridge)GeometryUtils.GetGeometryEnvironment();
            ISegment[] esriSegments = newSegments.Cast<EsriEngineSegment>().Select(s => s.InternalShape).ToArray();
            // Exactly one segment at segmentIndex is replaced by all of newSegments. For example,
            // two new segments at index 2 shift every later index up by one. Any argument that is
            // not an EsriEngineSegment throws at the cast.
            geometryBridge.ReplaceSegments((ISegmentCollection)this.InternalShape, segmentIndex, 1, ref esriSegments);          
        }

        public override double GetDistanceFromPoint(IEnginePoint point, out double distanceAlongRing)
        {
            // The point is created once, with the spatial reference of whichever ring asks first.
            if (m_selfDisposablePoint == null)
            {
                m_selfDisposablePoint = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(new PointClass { SpatialReference = this.InternalShape.SpatialReference });
            }

            // The nearest distance is returned, and the position along the ring goes out through
            // distanceAlongRing.
            return GeometryUtils.GetDistanceToCurve(this.InternalShape, ((EsriEnginePoint)point).InternalShape, false, ((EsriEnginePoint)m_selfDisposablePoint).InternalShape, out distanceAlongRing);
        }

        public override IEngineSegment GetSegment(int segmentIndex)
        {
            ISegment segment = ((ISegmentCollection)this.InternalShape).Segment[segmentIndex];

            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(segment);
        }

        public override int SegmentCount => ((ISegmentCollection)this.InternalShape).SegmentCount;

        public override IEngineRing CloneEmpty()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(new RingClass { SpatialReference = this.InternalShape.SpatialReference });
        }

        public override void ReverseOrientation()
        {
            this.InternalShape.ReverseOrientation();
        }

        public override bool IsExterior => this.InternalShape.IsExterior;

        /// <summary>
        /// The path's segments are appended at the end of the ring; the ring is not re-closed or
        /// simplified here.
        /// </summary>
        public override void AddEdge(IEnginePath path)
        {
            ((ISegmentCollection)this.InternalShape).AddSegmentCollection(((EsriEnginePath)path).InternalShape as ISegmentCollection);
        }

        /// <summary>
        /// The points are produced lazily, and PointCount is re-read on every step, so edits made
        /// during enumeration are picked up.
        /// </summary>
        public override IEnumerable<IEnginePoint> ToPoints()
        {
            IPointCollection collection = (IPointCollection)this.InternalShape;
            for (int i = 0; i < collection.PointCount; i++)
            {
                yield return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(collection.Point[i]);
            }
        }

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(this.InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }
}
