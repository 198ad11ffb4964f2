/*
 * An edge that copies Start and End from a base edge and carries two polygon indices,
 * FirstPolygonIndex and SecondPolygonIndex, for callers to set.
 */
namespace Thiessen.Construction.Components
{
    internal class IntersectionPolygonEdge : ThiessenPolygonEdge, IIntersectionPolygonEdge
    {
        public IntersectionPolygonEdge(IThiessenPolygonEdge baseEdge) : base()
        {
            Start = baseEdge.Start;
            End = baseEdge.End;
        }

        public int FirstPolygonIndex { get; set; }
        public int SecondPolygonIndex { get; set; }
    }
}
