using System.Linq;
using Thiessen.CoreGeometry;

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
        /// the same line with the same local id.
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
                if (part.IsEmpty || !part.IsLineSegment || part.Length == 0)
                {
                    continue;
                }

                Adapter.RegisterNewSegment(new ThiessenSegment(part.CreateClone<IEngineSegment>(), segment.ParentID, segment.LocalID, Adapter.Tolerance));
                registered = true;
            }

            return registered;
        }
    }
}
