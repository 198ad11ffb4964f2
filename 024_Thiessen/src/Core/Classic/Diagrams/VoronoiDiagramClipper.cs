/*
 * Clips a Voronoi graph's edges to a rectangular extent and closes the cells along the extent's
 * border. ClipEdgesByExtent first clips every non-ignored edge and records the endpoints of edges
 * that end up inside the extent, tagging each endpoint with its neighbouring sites. It then walks
 * the corners and sides into one ordered ring of points. Finally it joins consecutive ring points
 * with new border edges that are added to the graph. Edges are changed in place, so the graph
 * passed in is the one that ends up clipped.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
    internal class VoronoiDiagramClipper
    {
        public void ClipEdgesByExtent(VoronoiGraph graph, Extent extent)
        {
            var boundaryPoints = ClipEdgesAndRegisterBoundaryPoints(extent, graph.Edges);

            var fullBoundaryPoints = CollectOrderedBoundaryPoints(extent, boundaryPoints);

            AddBoundaryEdgesToVoronoiGraph(graph, fullBoundaryPoints);
        }

        private void AddBoundaryEdgesToVoronoiGraph(VoronoiGraph graph, SortedPointsList fullBoundaryPoints)
        {
            // The ring always holds at least the four corners added in
            // CollectOrderedBoundaryPoints, so index 0 exists. Each border edge takes its site
            // from the Right value of the point it starts at.
            var previous = fullBoundaryPoints[0];
            for (var i = 1; i < fullBoundaryPoints.Count; i++)
            {
                var newEdge = new FortuneVoronoiEdge { RightData = previous.Right, FromVertex = previous, ToVertex = fullBoundaryPoints[i] };

                // A zero-length edge is dropped, such as one from a boundary point lying exactly
                // on a corner to that corner.
                if (newEdge.Length != 0)
                {
                    graph.AddEdge(newEdge);
                }

                previous = fullBoundaryPoints[i];
            }

            // This closes the ring, from the last point back to the first corner.
            var lastNewEdge = new FortuneVoronoiEdge { RightData = previous.Right, FromVertex = previous, ToVertex = fullBoundaryPoints[0] };

            if (lastNewEdge.Length != 0)
            {
                graph.AddEdge(lastNewEdge);
            }
        }

        private BoundaryPoints ClipEdgesAndRegisterBoundaryPoints(Extent extent, IEnumerable<FortuneVoronoiEdge> edges)
        {
            var result = new BoundaryPoints(extent);

            foreach (var edge in edges)
            {
                if (edge.NeedIgnore)
                {
                    continue;
                }

                extent.ClipLineByExtent(edge);

                // If either endpoint is still outside the extent after clipping, the edge adds no
                // boundary points and its vertices get no site tags.
                if (!extent.ContainsPoint(edge.FromVertex) || !extent.ContainsPoint(edge.ToVertex))
                {
                    continue;
                }

                // The From end gets the two sites swapped relative to the To end, because from
                // there the edge runs the other way. AddBoundaryEdgesToVoronoiGraph later reads
                // the Right values set here.
                edge.SetCorrectOrientationToRightLeftData();
                edge.ToVertex.Left = edge.LeftData;
                edge.ToVertex.Right = edge.RightData;
                edge.FromVertex.Left = edge.RightData;
                edge.FromVertex.Right = edge.LeftData;

                result.Add(edge.FromVertex);
                result.Add(edge.ToVertex);
            }

            return result;
        }

        private SortedPointsList CollectOrderedBoundaryPoints(Extent extent, BoundaryPoints boundaryPoints)
        {
            var result = new SortedPointsList();

            // The ring runs: corner (XMin,YMin), top points, (XMax,YMin), right points,
            // (XMax,YMax), bottom points, (XMin,YMax), left points. The bottom and left lists are
            // read from last to first.
            var topLeftPoint = new FortuneVector(extent.XMin, extent.YMin);
            var topRightPoint = new FortuneVector(extent.XMax, extent.YMin);
            var bottomRightPoint = new FortuneVector(extent.XMax, extent.YMax);
            var bottomLeftPoint = new FortuneVector(extent.XMin, extent.YMax);
            var extentPoints = new[] { topLeftPoint, topRightPoint, bottomRightPoint, bottomLeftPoint };

            result.Add(topLeftPoint);
            foreach (var point in boundaryPoints.TopBoundaryPoints)
            {
                var successor = result.AddSorted(point);
                // On each side, the first point whose AddSorted returns a successor sets the
                // preceding corner's Right. Every such point overwrites the following corner's
                // Left, so the last one wins.
                if (successor != null && (topLeftPoint.Right == null))
                {
                    topLeftPoint.Right = successor.Left;
                }

                if (successor != null)
                {
                    topRightPoint.Left = successor.Right;
                }
            }

            result.Add(topRightPoint);
            foreach (var point in boundaryPoints.RightBoundaryPoints)
            {
                var successor = result.AddSorted(point);
                if (successor != null && (topRightPoint.Right == null))
                {
                    topRightPoint.Right = successor.Left;
                }

                if (successor != null)
                {
                    bottomRightPoint.Left = successor.Right;
                }
            }
            result.Add(bottomRightPoint);

            for (var i = boundaryPoints.BottomBoundaryPoints.Count - 1; i >= 0; i--)
            {
                var point = boundaryPoints.BottomBoundaryPoints[i];
                var successor = result.AddSorted(point);
                if (successor != null && (bottomRightPoint.Right == null))
                {
                    bottomRightPoint.Right = successor.Left;
                }

                if (successor != null)
                {
                    bottomLeftPoint.Left = successor.Right;
                }
            }
            result.Add(bottomLeftPoint);

            for (var i = boundaryPoints.LeftBoundaryPoints.Count - 1; i >= 0; i--)
            {
                var point = boundaryPoints.LeftBoundaryPoints[i];
                var successor = result.AddSorted(point);
                if (successor != null && (bottomLeftPoint.Right == null))
                {
                    bottomLeftPoint.Right = successor.Left;
                }

                if (successor != null)
                {
                    topLeftPoint.Left = successor.Right;
                }
            }

            // A corner that got a site from only one side takes the same site for the other side.
            foreach (var p in extentPoints)
            {
                if (p.Right == null && p.Left != null)
                {
                    p.Right = p.Left;
                }

                if (p.Left == null && p.Right != null)
                {
                    p.Left = p.Right;
                }
            }

            // A corner with no site from either side copies the Right of the next corner in ring
            // order, wrapping from (XMin,YMax) to (XMin,YMin). Corners are filled in array order,
            // so the last corner sees the first corner's filled value.
            for (var i = 0; i < extentPoints.Length; i++)
            {
                if (extentPoints[i].Left == null)
                {
                    var next = i + 1;
                    if (next >= extentPoints.Length)
                    {
                        next = 0;
                    }

                    extentPoints[i].Left = extentPoints[next].Right;
                    extentPoints[i].Right = extentPoints[next].Right;
                }
            }

            return result;
        }
    }
}
