using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Construction.Components
{
    /// <summary>
    /// Ring of straight edges, each starting where the one before ends. Rings of neighbouring
    /// Voronoi cells share edges and can be joined along them.
    /// </summary>
    public class ThiessenRing : IThiessenRing
    {
        private readonly List<IThiessenPolygonEdge> m_lines = new List<IThiessenPolygonEdge>();

        public IList<IThiessenPolygonEdge> Lines
        {
            get { return m_lines; }
        }

        public void AddEdge(IThiessenPolygonEdge edge)
        {
            m_lines.Add(edge);
        }

        /// <summary>
        /// Centre of the bounding box, so every point of the ring lies within half its diagonal.
        /// </summary>
        public FortuneVector Centroid
        {
            get { return new FortuneVector((MinX + MaxX) / 2, (MinY + MaxY) / 2); }
        }

        public double Width
        {
            get { return MaxX - MinX; }
        }

        public double Height
        {
            get { return MaxY - MinY; }
        }

        private double MinX
        {
            get { return m_lines.Count == 0 ? 0 : m_lines.Min(l => Math.Min(l.Start.X, l.End.X)); }
        }

        private double MaxX
        {
            get { return m_lines.Count == 0 ? 0 : m_lines.Max(l => Math.Max(l.Start.X, l.End.X)); }
        }

        private double MinY
        {
            get { return m_lines.Count == 0 ? 0 : m_lines.Min(l => Math.Min(l.Start.Y, l.End.Y)); }
        }

        private double MaxY
        {
            get { return m_lines.Count == 0 ? 0 : m_lines.Max(l => Math.Max(l.Start.Y, l.End.Y)); }
        }

        /// <summary>
        /// True when the line piece crosses or touches an edge of the ring or lies inside it.
        /// </summary>
        public bool IntersectsLine(double x1, double y1, double x2, double y2)
        {
            if (m_lines.Count == 0)
            {
                return false;
            }

            foreach (IThiessenPolygonEdge edge in m_lines)
            {
                if (SegmentsIntersect(x1, y1, x2, y2, edge.Start.X, edge.Start.Y, edge.End.X, edge.End.Y))
                {
                    return true;
                }
            }

            return ContainsPoint(x1, y1);
        }

        /// <summary>
        /// Edges this ring shares with the other, in runs of edges that follow each other in this
        /// ring.
        /// </summary>
        public IList<IList<IIntersectionPolygonEdge>> Intersection(IThiessenRing otherRing)
        {
            var result = new List<IList<IIntersectionPolygonEdge>>();
            int count = m_lines.Count;
            if (count == 0 || otherRing.Lines.Count == 0)
            {
                return result;
            }

            var otherIndexes = new Dictionary<IThiessenPolygonEdge, int>();
            for (int j = 0; j < otherRing.Lines.Count; j++)
            {
                if (!otherIndexes.ContainsKey(otherRing.Lines[j]))
                {
                    otherIndexes.Add(otherRing.Lines[j], j);
                }
            }

            var sharedIndexes = new int[count];
            for (int i = 0; i < count; i++)
            {
                int otherIndex;
                sharedIndexes[i] = otherIndexes.TryGetValue(m_lines[i], out otherIndex) ? otherIndex : -1;
            }

            // a run must not be cut where the ring's list happens to start
            int start = 0;
            for (int i = 0; i < count; i++)
            {
                if (sharedIndexes[i] >= 0 && sharedIndexes[(i + count - 1) % count] < 0)
                {
                    start = i;
                    break;
                }
            }

            IList<IIntersectionPolygonEdge> run = null;
            for (int step = 0; step < count; step++)
            {
                int i = (start + step) % count;
                if (sharedIndexes[i] < 0)
                {
                    run = null;
                    continue;
                }

                if (run == null)
                {
                    run = new List<IIntersectionPolygonEdge>();
                    result.Add(run);
                }

                run.Add(new IntersectionPolygonEdge(m_lines[i]) { FirstPolygonIndex = i, SecondPolygonIndex = sharedIndexes[i] });
            }

            return result;
        }

        /// <summary>
        /// Joins the other ring to this one along the given run of shared edges: the run is
        /// dropped and the rest of the other ring takes its place. This ring keeps its direction.
        /// </summary>
        public void UnionByIntersection(IThiessenRing otherRing, IList<IIntersectionPolygonEdge> intersection)
        {
            if (intersection == null || intersection.Count == 0)
            {
                return;
            }

            int count = m_lines.Count;
            int otherCount = otherRing.Lines.Count;
            int runLength = intersection.Count;
            int firstIndex = intersection[0].FirstPolygonIndex;
            int lastIndex = intersection[runLength - 1].FirstPolygonIndex;
            int otherIndexOfFirst = intersection[0].SecondPolygonIndex;
            bool coOriented = m_lines[firstIndex].IsCoOriented(otherRing.Lines[otherIndexOfFirst]);
            var sharedOtherIndexes = new HashSet<int>(intersection.Select(e => e.SecondPolygonIndex));

            var newLines = new List<IThiessenPolygonEdge>(count + otherCount);
            // this ring from the end of the run round to its start
            for (int step = 1; step <= count - runLength; step++)
            {
                newLines.Add(m_lines[(lastIndex + step) % count]);
            }

            // the other ring from the start of the run back to its end, the long way round
            for (int step = 1; step < otherCount; step++)
            {
                int j = coOriented
                    ? ((otherIndexOfFirst - step) % otherCount + otherCount) % otherCount
                    : (otherIndexOfFirst + step) % otherCount;
                if (sharedOtherIndexes.Contains(j))
                {
                    continue;
                }

                IThiessenPolygonEdge edge = otherRing.Lines[j];
                newLines.Add(coOriented ? new ThiessenPolygonEdge { Start = edge.End, End = edge.Start } : edge);
            }

            RemoveSpikes(newLines);
            m_lines.Clear();
            m_lines.AddRange(newLines);
        }

        /// <summary>
        /// Drops pairs of following edges that go out and straight back.
        /// </summary>
        private static void RemoveSpikes(List<IThiessenPolygonEdge> lines)
        {
            bool removed = true;
            while (removed && lines.Count > 2)
            {
                removed = false;
                for (int i = 0; i < lines.Count && lines.Count > 2; i++)
                {
                    int next = (i + 1) % lines.Count;
                    if (lines[i].Start.Equals(lines[next].End) && lines[i].End.Equals(lines[next].Start))
                    {
                        lines.RemoveAt(Math.Max(i, next));
                        lines.RemoveAt(Math.Min(i, next));
                        removed = true;
                        break;
                    }
                }
            }
        }

        private bool ContainsPoint(double x, double y)
        {
            bool inside = false;
            foreach (IThiessenPolygonEdge edge in m_lines)
            {
                double xi = edge.Start.X, yi = edge.Start.Y, xj = edge.End.X, yj = edge.End.Y;
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
                {
                    inside = !inside;
                }
            }

            return inside;
        }

        private static bool SegmentsIntersect(double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy)
        {
            double d1 = Cross(cx, cy, dx, dy, ax, ay);
            double d2 = Cross(cx, cy, dx, dy, bx, by);
            double d3 = Cross(ax, ay, bx, by, cx, cy);
            double d4 = Cross(ax, ay, bx, by, dx, dy);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }

            return (d1 == 0 && OnSegment(cx, cy, dx, dy, ax, ay))
                   || (d2 == 0 && OnSegment(cx, cy, dx, dy, bx, by))
                   || (d3 == 0 && OnSegment(ax, ay, bx, by, cx, cy))
                   || (d4 == 0 && OnSegment(ax, ay, bx, by, dx, dy));
        }

        private static double Cross(double ax, double ay, double bx, double by, double px, double py)
        {
            return (bx - ax) * (py - ay) - (by - ay) * (px - ax);
        }

        private static bool OnSegment(double ax, double ay, double bx, double by, double px, double py)
        {
            return Math.Min(ax, bx) <= px && px <= Math.Max(ax, bx) && Math.Min(ay, by) <= py && py <= Math.Max(ay, by);
        }
    }

    /// <summary>
    /// Polygon made of rings in the order they were added.
    /// </summary>
    public class ThiessenPolygon : IThiessenPolygon
    {
        private readonly List<IThiessenRing> m_rings = new List<IThiessenRing>();

        public void AddRing(IThiessenRing ring)
        {
            m_rings.Add(ring);
        }

        public int RingCount
        {
            get { return m_rings.Count; }
        }

        public IThiessenRing LastRing
        {
            get { return m_rings.Count == 0 ? null : m_rings[m_rings.Count - 1]; }
        }

        public IThiessenRing this[int index]
        {
            get { return m_rings[index]; }
        }

        public IEnumerator<IThiessenRing> GetEnumerator()
        {
            return m_rings.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
