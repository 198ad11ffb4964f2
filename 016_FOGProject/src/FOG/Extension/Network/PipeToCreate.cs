/*
 * Builds a pipe one segment at a time and turns the segments into an ArcGIS polyline on demand.
 * AddSegment and RemoveLast change the list and clear the cached polyline, so the next AsPolyline
 * call rebuilds it. GetLastPointCopy and ChangeLastPoint read or move the end point of the last
 * segment and do nothing on an empty pipe.
 */
using System.Collections.Generic;

using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Network
{
    public class PipeToCreate : IPipeToCreate, IPipeToCreateEdit
    {
        /// <summary>
        /// Cached result of MakePolyline, where null means the polyline must be built again on the
        /// next AsPolyline call.
        /// </summary>
        private IPolyline m_polyline;

        public PipeToCreate()
        {
            PipeSegments = new List<ISegment>();
        }

        private IList<ISegment> PipeSegments { get; set; }

        public void AddSegment(ISegment segment)
        {
            PipeSegments.Add(segment);
            m_polyline = null;
        }

        public int SegmentsCount { get { return PipeSegments.Count; } }

        public void RemoveLast()
        {
            // On an empty pipe the index is -1, which makes List.RemoveAt throw.
            PipeSegments.RemoveAt(SegmentsCount - 1);
            m_polyline = null;
        }

        public IPoint GetLastPointCopy()
        {

            if (SegmentsCount == 0)
            {
                return null;
            }

            // Returns a copy, so the caller can change the point without moving the pipe's end.
            return GeometryUtils.CreateCopy(PipeSegments[SegmentsCount - 1].ToPoint);
        }

        public void ChangeLastPoint(IPoint toPoint)
        {
            if (SegmentsCount == 0)
            {
                return;
            }

            // Only the last segment's end changes, and its start point and the earlier segments
            // stay as they were.
            PipeSegments[SegmentsCount - 1].ToPoint = toPoint;
        }

        public IPolyline AsPolyline()
        {
            if (m_polyline == null)
            {
                m_polyline = MakePolyline();
            }

            return m_polyline;
        }

        private IPolyline MakePolyline()
        {
            // A null result is never kept as a cache, so AsPolyline tries to build again on every
            // call while the pipe is empty.
            if (SegmentsCount == 0)
            {
                return null;
            }
            // The first segment's spatial reference is used for the whole polyline.
            var polyline = new PolylineClass { SpatialReference = PipeSegments[0].SpatialReference };

            // Segments are added in list order, and SegmentsChanged is then called so the
            // collection takes in the new segments.
            foreach (var segment in PipeSegments)
            {
                ((ISegmentCollection)polyline).AddSegment(segment, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
            }

            ((ISegmentCollection)polyline).SegmentsChanged();

            return polyline;
        }
    }
}
