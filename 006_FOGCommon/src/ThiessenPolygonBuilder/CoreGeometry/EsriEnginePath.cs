/*
 * Wraps an ArcObjects path as an engine path for the Thiessen polygon code. Segment edits,
 * endpoint access, point listing, generalization and reprojection become calls on the wrapped
 * IPath through ISegmentCollection, IPointCollection and IGeometryBridge. Segments passed in must
 * be EsriEngineSegment and other paths EsriEnginePath, because their shapes are unwrapped by
 * casting. Parts handed back are wrapped through EsriEngineGeometryFactory.EsriDefault or
 * EngineGeometryFactory.Default, so an Esri factory must be the current default.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;

namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    public class EsriEnginePath : EnginePath
    {


        public IPath InternalShape { get; set; }

        Extent extent;
        public override Extent ShapeExtent
        {
            get
            {
                var envelope = (InternalShape != null) ? InternalShape.Envelope : null;
                if (envelope == null)
                    return null;
                // One Extent object is reused and overwritten on each read. It is null only while
                // there is no shape or envelope.
                if (extent == null)
                {
                    extent = new Extent();
                }
                extent.XMax = envelope.XMax;
                extent.XMin = envelope.XMin;
                extent.YMax = envelope.YMax;
                extent.YMin = envelope.YMin;
                return extent;
            }
        }


        public override bool IsEmpty
        {
            get { return GeometryUtils.IsNullOrEmpty(InternalShape); }
        }

        #region IEngineGeometry Members

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(this.InternalShape));
        }

        #endregion


        public override void ReverseOrientation()
        {
            this.InternalShape.ReverseOrientation();
        }

        public override void AddSegment(IEngineSegment segment)
        {
            ((ISegmentCollection)this.InternalShape).AddSegment(((EsriEngineSegment)segment).InternalShape, ref GeometryUtils.Missing, ref GeometryUtils.Missing); 
        }

        public override void InsertSegment(int beforeIndex,IEngineSegment segment)
        {
            // The index is boxed because AddSegment takes its position as a ref object. Passing it
            // as the before argument places the new segment ahead of that index; for example, 0
            // makes it the first segment.
            object before = beforeIndex;
            ((ISegmentCollection)this.InternalShape).AddSegment(((EsriEngineSegment)segment).InternalShape,ref before, ref GeometryUtils.Missing);
        }

        public override double Length
        {
            get
            {
                return this.InternalShape.Length;
            }
        }


        public override int SegmentCount
        {
            get
            {
                return ((ISegmentCollection)this.InternalShape).SegmentCount;
            }
        }

        /// <summary>
        /// The other path's segments are inserted at index 0, ahead of this path's existing
        /// segments.
        /// </summary>
        public override void AppendPathToBeginning(IEnginePath otherPath)
        {
            ((ISegmentCollection)this.InternalShape).InsertSegmentCollection(0, (ISegmentCollection)((EsriEnginePath)otherPath).InternalShape);
        }

        public override void AppendPathToEnd(IEnginePath otherPath)
        {
            ((ISegmentCollection)this.InternalShape).AddSegmentCollection((ISegmentCollection)((EsriEnginePath)otherPath).InternalShape);
        }

        IEnginePoint m_from;
        public override IEnginePoint FromPoint
        {
            get
            {
                // The wrapper is created once and then re-pointed at the current start point on
                // every read, so each call returns the same object. Default must produce an
                // EsriEnginePoint, or the cast below throws.
                if ((m_from) == null)
                {
                    m_from = EngineGeometryFactory.Default.CreatePoint();
                }
                ((EsriEnginePoint)m_from).InternalShape = this.InternalShape.FromPoint;
                return m_from;
            }
        }
        IEnginePoint m_to;
        public override IEnginePoint ToPoint
        {
            get
            {
                if ((m_to) == null)
                {
                    m_to = EngineGeometryFactory.Default.CreatePoint();
                }
                ((EsriEnginePoint)m_to).InternalShape = this.InternalShape.ToPoint;
                return m_to;
            }
        }


        public override IEnumerable<IEnginePoint> ToPoints()
        {
            var ipc = (IPointCollection)this.InternalShape;
            IList<IEnginePoint> result = new List<IEnginePoint>();
            // Each vertex gets its own wrapper. For example, a connected path of 3 segments yields
            // 4 points.
            for (int i = 0; i < ipc.PointCount; i++)
            {
                result.Add(EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(ipc.get_Point(i)));
            }
            return result;
        }

        public override void Generalize(double tolerance)
        {
            this.InternalShape.Generalize(tolerance);
        }

        public override IEngineSegment GetSegment(int segmentIndex)
        {
            var esriSegment = ((ISegmentCollection)this.InternalShape).get_Segment(segmentIndex);
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(esriSegment);
        }

        public override void ReplaceSegments(int segmentIndex, int segmentsToRemoveCount, params IEngineSegment[] newSegments)
        {
            // New segments are passed through the geometry environment's IGeometryBridge. It
            // removes segmentsToRemoveCount segments starting at segmentIndex and inserts the new
            // ones in their place, so replacing 1 segment at index 2 with 2 new ones raises
            // SegmentCount by one.
            var geometryBridge = (IGeometryBridge)GeometryUtils.GetGeometryEnvironment();
            var esriSegments = newSegments.Cast<EsriEngineSegment>().Select(s => s.InternalShape).ToArray();
            geometryBridge.ReplaceSegments((ISegmentCollection)this.InternalShape,segmentIndex,segmentsToRemoveCount,ref esriSegments);
        }

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(this.InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }
}
