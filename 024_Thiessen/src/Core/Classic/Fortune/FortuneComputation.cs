using System;
using System.Collections.Generic;
using System.Linq;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Fortune's sweep line algorithm. The sweep runs in the direction of growing Y; the beach
    /// line is a tree of arcs (data nodes) and the break points between them (edge nodes). An
    /// edge node that is not flipped has the edge's LeftData as its left arc; its break point
    /// moves towards the FromVertex end of the edge, a flipped one towards ToVertex.
    /// </summary>
    public class FortuneComputation
    {
        /// <summary>
        /// Tolerance of the sweep computations. Static, so it applies to every computation in the
        /// process.
        /// </summary>
        public static double PRECISION = 1e-10;

        /// <summary>
        /// Decimals kept when diagram points are compared.
        /// </summary>
        public static int ROUNDING_PRECISION = 10;

        /// <summary>
        /// Stands for the open end of an edge that runs to infinity; compared by reference.
        /// </summary>
        public static readonly FortuneVector InfiniteVector = new FortuneVector(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>
        /// Vertices farther from the sites than this many times their spread count as far.
        /// </summary>
        private const double FAR_VERTEX_FACTOR = 1e8;

        private BinaryPriorityQueue<FortuneEvent> m_queue;
        private VoronoiGraph m_graph;
        private FortuneFrontNode m_root;

        public static double Dist(FortuneVector first, FortuneVector second)
        {
            return Dist(first.X, first.Y, second.X, second.Y);
        }

        public static double Dist(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }

        /// <summary>
        /// Builds the Voronoi graph of the points. Repeated points count once. Edges keep the
        /// point objects as their LeftData and RightData.
        /// </summary>
        public VoronoiGraph ComputeVoronoiGraph(IEnumerable<FortuneVector> points)
        {
            m_queue = new BinaryPriorityQueue<FortuneEvent>();
            m_graph = new VoronoiGraph();
            m_root = null;

            var distinctPoints = new HashSet<FortuneVector>();
            foreach (FortuneVector point in points.Where(p => p != null))
            {
                if (distinctPoints.Add(point))
                {
                    m_queue.Push(new FortuneSiteEvent(point));
                }
            }

            while (m_queue.IsNotEmpty)
            {
                FortuneEvent nextEvent = m_queue.Pop();
                var siteEvent = nextEvent as FortuneSiteEvent;
                if (siteEvent != null)
                {
                    ProcessSiteEvent(siteEvent);
                    continue;
                }

                var circleEvent = (FortuneCircleEvent)nextEvent;
                if (circleEvent.IsValid)
                {
                    ProcessCircleEvent(circleEvent);
                }
            }

            RemoveZeroLengthEdges();
            OpenFarVertices(distinctPoints);
            VoronoiGraph result = m_graph;
            m_graph = null;
            m_queue = null;
            m_root = null;
            return result;
        }

        private void ProcessSiteEvent(FortuneSiteEvent siteEvent)
        {
            var newArc = new FortuneFrontDataNode(siteEvent.DataPoint);
            if (m_root == null)
            {
                m_root = newArc;
                return;
            }

            FortuneFrontDataNode arc = FindArcAbove(siteEvent.DataPoint);
            InvalidateCircleEvent(arc);

            if (Math.Abs(arc.DataPoint.Y - siteEvent.Y) < PRECISION)
            {
                // Both sites lie on the sweep line (the first row of sites): the arcs only touch,
                // and a single break point climbs their vertical bisector.
                FortuneFrontDataNode leftArc = arc;
                FortuneFrontDataNode rightArc = newArc;
                if (siteEvent.X < arc.DataPoint.X)
                {
                    leftArc = newArc;
                    rightArc = arc;
                }

                var edge = new FortuneVoronoiEdge { LeftData = leftArc.DataPoint, RightData = rightArc.DataPoint };
                m_graph.AddEdge(edge);
                var breakPoint = new FortuneFrontEdgeNode(edge, false);
                ReplaceNode(arc, breakPoint);
                breakPoint.Left = leftArc;
                breakPoint.Right = rightArc;
                CheckCircleEvent(leftArc, siteEvent.Y);
                CheckCircleEvent(rightArc, siteEvent.Y);
                return;
            }

            // The new arc splits the arc above it into two parts, with one edge traced by the two
            // new break points in opposite directions.
            var leftPart = new FortuneFrontDataNode(arc.DataPoint);
            var rightPart = new FortuneFrontDataNode(arc.DataPoint);
            var newEdge = new FortuneVoronoiEdge { LeftData = arc.DataPoint, RightData = siteEvent.DataPoint };
            m_graph.AddEdge(newEdge);

            var leftBreakPoint = new FortuneFrontEdgeNode(newEdge, false);
            var rightBreakPoint = new FortuneFrontEdgeNode(newEdge, true);
            ReplaceNode(arc, leftBreakPoint);
            leftBreakPoint.Left = leftPart;
            leftBreakPoint.Right = rightBreakPoint;
            rightBreakPoint.Left = newArc;
            rightBreakPoint.Right = rightPart;

            CheckCircleEvent(leftPart, siteEvent.Y);
            CheckCircleEvent(rightPart, siteEvent.Y);
        }

        private void ProcessCircleEvent(FortuneCircleEvent circleEvent)
        {
            FortuneFrontDataNode vanishingArc = circleEvent.CentralNode;
            FortuneFrontDataNode leftArc = vanishingArc.LeftDataNode();
            FortuneFrontDataNode rightArc = vanishingArc.RightDataNode();
            if (leftArc == null || rightArc == null)
            {
                return;
            }

            var vertex = new FortuneVector(circleEvent.Center.X, circleEvent.Center.Y);
            m_graph.AddVertex(vertex);

            FortuneFrontEdgeNode leftBreakPoint = leftArc.EdgeToRightDataNode();
            FortuneFrontEdgeNode rightBreakPoint = vanishingArc.EdgeToRightDataNode();
            EndBreakPoint(leftBreakPoint, vertex);
            EndBreakPoint(rightBreakPoint, vertex);

            // The two break points meet and go on as one, tracing the edge between the
            // neighbouring arcs; it starts at the vertex.
            var newEdge = new FortuneVoronoiEdge { LeftData = leftArc.DataPoint, RightData = rightArc.DataPoint, ToVertex = vertex };
            m_graph.AddEdge(newEdge);

            var parent = (FortuneFrontEdgeNode)vanishingArc.Parent;
            FortuneFrontNode sibling = parent.Left == vanishingArc ? parent.Right : parent.Left;
            FortuneFrontEdgeNode remainingBreakPoint = parent == leftBreakPoint ? rightBreakPoint : leftBreakPoint;
            ReplaceNode(parent, sibling);
            remainingBreakPoint.Edge = newEdge;
            remainingBreakPoint.Flipped = false;

            vanishingArc.CircleEvent = null;
            InvalidateCircleEvent(leftArc);
            InvalidateCircleEvent(rightArc);
            CheckCircleEvent(leftArc, circleEvent.Y);
            CheckCircleEvent(rightArc, circleEvent.Y);
        }

        /// <summary>
        /// Sites that are collinear up to rounding meet in vertices far out, which carry no useful
        /// precision. Such an end is opened to infinity, so the edge follows the exact bisector of
        /// its sites; a far edge that passes the sites becomes a whole line.
        /// </summary>
        private void OpenFarVertices(ICollection<FortuneVector> sites)
        {
            if (sites.Count < 2)
            {
                return;
            }

            double minX = sites.Min(p => p.X), maxX = sites.Max(p => p.X);
            double minY = sites.Min(p => p.Y), maxY = sites.Max(p => p.Y);
            double centerX = (minX + maxX) / 2, centerY = (minY + maxY) / 2;
            double farDistance = FAR_VERTEX_FACTOR * Math.Max(Math.Max(maxX - minX, maxY - minY), PRECISION);
            Func<FortuneVector, bool> isFar = v => v != InfiniteVector
                && (Math.Abs(v.X - centerX) > farDistance || Math.Abs(v.Y - centerY) > farDistance);

            foreach (FortuneVoronoiEdge edge in m_graph.Edges)
            {
                bool fromIsFar = isFar(edge.FromVertex);
                bool toIsFar = isFar(edge.ToVertex);
                if (!fromIsFar && !toIsFar)
                {
                    continue;
                }

                if (fromIsFar != toIsFar && !edge.IsPartlyInfinite)
                {
                    if (fromIsFar)
                    {
                        edge.FromVertex = InfiniteVector;
                    }
                    else
                    {
                        edge.ToVertex = InfiniteVector;
                    }

                    continue;
                }

                // Both ends are far (or one far, one infinite): the edge matters only when it
                // runs past the sites, and then it is the whole bisector.
                var middleX = (edge.LeftData.X + edge.RightData.X) / 2;
                var middleY = (edge.LeftData.Y + edge.RightData.Y) / 2;
                var direction = new FortuneVector(edge.RightData.Y - edge.LeftData.Y, edge.LeftData.X - edge.RightData.X);
                double fromPlace = PlaceAlong(edge.FromVertex, middleX, middleY, direction, double.NegativeInfinity);
                double toPlace = PlaceAlong(edge.ToVertex, middleX, middleY, direction, double.PositiveInfinity);
                if (fromPlace < 0 && toPlace > 0)
                {
                    edge.FromVertex = InfiniteVector;
                    edge.ToVertex = InfiniteVector;
                }
            }
        }

        /// <summary>
        /// Place of a vertex along the edge direction, measured from the middle of the sites; an
        /// infinite end lies at the given infinity.
        /// </summary>
        private static double PlaceAlong(FortuneVector vertex, double middleX, double middleY, FortuneVector direction, double infinitePlace)
        {
            if (vertex == InfiniteVector)
            {
                return infinitePlace;
            }

            return (vertex.X - middleX) * direction.X + (vertex.Y - middleY) * direction.Y;
        }

        private FortuneFrontDataNode FindArcAbove(FortuneVector dataPoint)
        {
            FortuneFrontNode node = m_root;
            var edgeNode = node as FortuneFrontEdgeNode;
            while (edgeNode != null)
            {
                node = edgeNode.IsToTheLeftFromEdge(dataPoint) ? edgeNode.Left : edgeNode.Right;
                edgeNode = node as FortuneFrontEdgeNode;
            }

            return (FortuneFrontDataNode)node;
        }

        private void ReplaceNode(FortuneFrontNode oldNode, FortuneFrontNode newNode)
        {
            FortuneFrontNode newRoot = oldNode.ReplaceBy(newNode);
            if (newRoot != null)
            {
                m_root = newRoot;
            }
        }

        private static void EndBreakPoint(FortuneFrontEdgeNode breakPoint, FortuneVector vertex)
        {
            if (breakPoint.Flipped)
            {
                breakPoint.Edge.ToVertex = vertex;
            }
            else
            {
                breakPoint.Edge.FromVertex = vertex;
            }
        }

        private void CheckCircleEvent(FortuneFrontDataNode arc, double frontY)
        {
            FortuneCircleEvent circleEvent = arc.CreateCircleEventIfActual(frontY);
            // Sites that are collinear up to rounding give a circle at infinity; their arcs never
            // vanish.
            if (circleEvent != null && !IsFinite(circleEvent.Center))
            {
                circleEvent = null;
            }

            arc.CircleEvent = circleEvent;
            if (circleEvent != null)
            {
                m_queue.Push(circleEvent);
            }
        }

        private static bool IsFinite(FortuneVector point)
        {
            return !double.IsNaN(point.X) && !double.IsInfinity(point.X) && !double.IsNaN(point.Y) && !double.IsInfinity(point.Y);
        }

        private static void InvalidateCircleEvent(FortuneFrontDataNode arc)
        {
            if (arc.CircleEvent != null)
            {
                arc.CircleEvent.IsValid = false;
                arc.CircleEvent = null;
            }
        }

        /// <summary>
        /// Where more than three cells meet in one point the sweep leaves edges of no length;
        /// they separate nothing.
        /// </summary>
        private void RemoveZeroLengthEdges()
        {
            List<FortuneVoronoiEdge> emptyEdges = m_graph.Edges.Where(e => !e.IsPartlyInfinite && e.FromVertex.Equals(e.ToVertex)).ToList();
            foreach (FortuneVoronoiEdge edge in emptyEdges)
            {
                m_graph.RemoveEdge(edge);
            }
        }
    }
}
