using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    /// <summary>
    /// Geometry work of a segment adapter: boundary tests, copies and splitting of segments.
    /// </summary>
    public class ThiessenSegmentAdapterEngine
    {
        public ThiessenSegmentAdapter Adapter { get; set; }

        public bool Intersects(IThiessenRing boundingPolygon, IThiessenSegment segment)
        {
            return boundingPolygon.IntersectsLine(segment.From.X, segment.From.Y, segment.To.X, segment.To.Y);
        }

        /// <summary>
        /// A copy with its own geometry and no representing points yet; parent and local id stay.
        /// </summary>
        public IThiessenSegment CloneSegment(IThiessenSegment segment)
        {
            return new ThiessenSegment(segment.Segment.CreateClone<IEngineSegment>(), segment.ParentID, segment.LocalID, Adapter.Tolerance);
        }

        /// <summary>
        /// Registers the parts of the segment that lie inside the boundary, each as a segment of
        /// the same line with the same local id. Parts no longer than the tolerance are dropped.
        /// </summary>
        public bool SplitByBoundaryAndRegister(IThiessenSegment segment)
        {
            IEnginePolyline insideParts = Adapter.Boundary.Intersect(segment);
            if (insideParts == null || insideParts.IsEmpty)
            {
                return false;
            }

            bool registered = false;
            foreach (IEngineSegment part in insideParts.ToSegments().ToList())
            {
                if (part.IsEmpty || !part.IsLineSegment || part.Length <= Adapter.Tolerance)
                {
                    continue;
                }

                Adapter.RegisterNewSegment(new ThiessenSegment(part.CreateClone<IEngineSegment>(), segment.ParentID, segment.LocalID, Adapter.Tolerance));
                registered = true;
            }

            return registered;
        }
    }

    /// <summary>
    /// Turns an engine polyline into plain line pieces with its extent.
    /// </summary>
    public class SimplifiedPolylineConverter
    {
        private static readonly SimplifiedPolylineConverter s_default = new SimplifiedPolylineConverter();

        public static SimplifiedPolylineConverter Default
        {
            get { return s_default; }
        }

        public SimplifiedPolyline ConvertToSimplifiedPolyline(IEnginePolyline polyline)
        {
            var result = new SimplifiedPolyline();
            Extent extent = polyline.ShapeExtent;
            if (extent != null)
            {
                result.PolylineExtent = new Extent(extent.XMin, extent.YMin, extent.XMax, extent.YMax);
            }

            foreach (IEngineSegment segment in polyline.ToSegments())
            {
                IEnginePoint from = segment.FromPoint;
                double fromX = from.X;
                double fromY = from.Y;
                IEnginePoint to = segment.ToPoint;
                result.Segments.Add(new GeometryLine(fromX, fromY, to.X, to.Y));
            }

            return result;
        }
    }

    /// <summary>
    /// Raw data of one line: the rings of its merged cells as point lists.
    /// </summary>
    public class ThiessenResultPolygonNodesRawData : IThiessenResultPolygonRawData
    {
        public int PolygonId { get; set; }

        public List<IList<Core.Classic.Fortune.FortuneVector>> Nodes { get; set; }
    }

    public class ThiessenResultPolygonRawDataCollection : IThiessenResultPolygonRawDataCollection
    {
        private readonly List<IThiessenResultPolygonRawData> m_items = new List<IThiessenResultPolygonRawData>();

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Add(IThiessenResultPolygonRawData rawData)
        {
            m_items.Add(rawData);
        }

        public IEnumerator<IThiessenResultPolygonRawData> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
