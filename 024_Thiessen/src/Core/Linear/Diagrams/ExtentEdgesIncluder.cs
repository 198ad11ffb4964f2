/*
 * Prepares the edges of the linear Thiessen diagram for building cells inside a rectangle. Each
 * usable edge is cut to the rectangle, or marked Ignore when it lies wholly outside, and its end
 * points record which lines lie on their left and right. The ends are then joined with the four
 * corners into one ring around the border. Every piece between two following ring points that has
 * a line on its right becomes a new edge, appended to the same list. Edges already marked Ignore
 * are passed over untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Linear.AddAlgorithm;
using Thiessen.Core.Shared;

namespace Thiessen.Core.Linear.Diagrams
{
    /// <summary>
    /// Clips the diagram edges to the extent and closes the cells along its border with new
    /// edges between following border points, as the point diagram's clipper does. A border
    /// edge belongs to the line on the right of its start point.
    /// </summary>
    internal class ExtentEdgesIncluder
    {
        public void IncludeExtentEdges(IList<SimpleLineEdge> edges, Rectangle2D extent)
        {
            var boundaryPoints = new BoundaryPoints(extent);
            foreach (SimpleLineEdge edge in edges.ToList())
            {
                if (edge.Ignore)
                {
                    continue;
                }

                if (!ClipToExtent(edge, extent))
                {
                    edge.Ignore = true;
                    continue;
                }

                // Seen from B the edge keeps its own sides; at A it points the other way, so left
                // and right are swapped.
                edge.VVertexB.Left = edge.LeftData;
                edge.VVertexB.Right = edge.RightData;
                edge.VVertexA.Left = edge.RightData;
                edge.VVertexA.Right = edge.LeftData;
                boundaryPoints.Add(edge.VVertexA);
                boundaryPoints.Add(edge.VVertexB);
            }

            SortedPointsList<SimpleVector> borderPoints = CollectOrderedBoundaryPoints(extent, boundaryPoints);
            SimpleVector previous = borderPoints[0];
            // The loop runs one step past the end: with 5 ring points, i = 5 maps back to index 0,
            // which closes the ring.
            for (int i = 1; i <= borderPoints.Count; i++)
            {
                SimpleVector next = borderPoints[i % borderPoints.Count];
                var borderEdge = new SimpleLineEdge { RightData = previous.Right, VVertexA = previous, VVertexB = next };
                // No edge is added for a zero-length piece, where two ring points coincide, or for
                // a piece with no line on its right.
                if (borderEdge.Length != 0 && borderEdge.RightData != null)
                {
                    edges.Add(borderEdge);
                }

                previous = next;
            }
        }

        /// <summary>
        /// Cuts the edge to the extent (Liang-Barsky); new ends are put exactly on the border.
        /// False when nothing of the edge is inside.
        /// </summary>
        private static bool ClipToExtent(SimpleLineEdge edge, Rectangle2D extent)
        {
            double x0 = edge.VVertexA.X, y0 = edge.VVertexA.Y;
            double dx = edge.VVertexB.X - x0, dy = edge.VVertexB.Y - y0;
            // Indexes 0 to 3 stand for the XMin, XMax, YMin and YMax sides. p is the edge's
            // direction component against each side, and q is how far A lies inside that side.
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x0 - extent.XMin, extent.XMax - x0, y0 - extent.YMin, extent.YMax - y0 };
            double[] border = { extent.XMin, extent.XMax, extent.YMin, extent.YMax };
            double t0 = 0, t1 = 1;
            int side0 = -1, side1 = -1;
            for (int i = 0; i < 4; i++)
            {
                // The edge runs parallel to this side. If A lies outside the side, no part of the
                // edge is inside; otherwise this side sets no limit.
                if (p[i] == 0)
                {
                    if (q[i] < 0)
                    {
                        return false;
                    }

                    continue;
                }

                double t = q[i] / p[i];
                // A negative p means the edge enters through this side, which raises the start; a
                // positive p means it leaves, which lowers the end. Example with an extent of 0 to
                // 10 on both axes, A(-5,5) and B(5,5): side 0 gives t0 = 0.5, side 1 gives 1.5,
                // which is not below 1, so A moves to (0,5) and B stays.
                if (p[i] < 0 && t > t0)
                {
                    t0 = t;
                    side0 = i;
                }
                else if (p[i] > 0 && t < t1)
                {
                    t1 = t;
                    side1 = i;
                }
            }

            // The start lies past the end, so the edge misses the rectangle.
            if (t0 > t1)
            {
                return false;
            }

            // A side of -1 means that end was already inside, and it keeps its original vertex
            // object.
            if (side0 >= 0)
            {
                edge.VVertexA = BorderPoint(x0 + t0 * dx, y0 + t0 * dy, side0, border);
            }

            if (side1 >= 0)
            {
                edge.VVertexB = BorderPoint(x0 + t1 * dx, y0 + t1 * dy, side1, border);
            }

            return true;
        }

        private static SimpleVector BorderPoint(double x, double y, int side, double[] border)
        {
            // The coordinate across the crossed side is taken from the border value itself, so
            // rounding in t cannot leave the point off the border.
            return side < 2 ? new SimpleVector(border[side], y) : new SimpleVector(x, border[side]);
        }

        /// <summary>
        /// Border points in ring order along the top (YMin), right, bottom and left side, with the
        /// corners, which take their lines from the neighbouring points.
        /// </summary>
        private static SortedPointsList<SimpleVector> CollectOrderedBoundaryPoints(Rectangle2D extent, BoundaryPoints boundaryPoints)
        {
            var result = new SortedPointsList<SimpleVector>();
            var corners = new[]
            {
                new SimpleVector(extent.XMin, extent.YMin),
                new SimpleVector(extent.XMax, extent.YMin),
                new SimpleVector(extent.XMax, extent.YMax),
                new SimpleVector(extent.XMin, extent.YMax)
            };
            // Bottom and left are reversed so that all four sides run in the same direction as the
            // corner order.
            var sides = new IEnumerable<SimpleVector>[]
            {
                boundaryPoints.TopBoundaryPoints,
                boundaryPoints.RightBoundaryPoints,
                Enumerable.Reverse(boundaryPoints.BottomBoundaryPoints),
                Enumerable.Reverse(boundaryPoints.LeftBoundaryPoints)
            };

            for (int side = 0; side < 4; side++)
            {
                SimpleVector corner = corners[side];
                SimpleVector nextCorner = corners[(side + 1) % 4];
                result.Add(corner);
                foreach (SimpleVector point in sides[side])
                {
                    // When AddSorted returns a point, its Left fills this corner's Right if that
                    // is still unset, and its Right overwrites the next corner's Left. So the
                    // first such point on a side decides the corner's Right, and the last one
                    // decides the next corner's Left.
                    SimpleVector successor = result.AddSorted(point);
                    if (successor == null)
                    {
                        continue;
                    }

                    if (corner.Right == null)
                    {
                        corner.Right = successor.Left;
                    }

                    nextCorner.Left = successor.Right;
                }
            }

            // A corner that knows only one side uses it for both sides.
            foreach (SimpleVector corner in corners)
            {
                if (corner.Right == null)
                {
                    corner.Right = corner.Left;
                }

                if (corner.Left == null)
                {
                    corner.Left = corner.Right;
                }
            }

            // Corners still without lines take the next corner's Right for both sides. Corners are
            // visited in order 0 to 3, so a corner gets null when its next corner is still unset
            // at that point.
            for (int i = 0; i < corners.Length; i++)
            {
                if (corners[i].Left == null)
                {
                    SimpleVector next = corners[(i + 1) % corners.Length];
                    corners[i].Left = next.Right;
                    corners[i].Right = next.Right;
                }
            }

            return result;
        }
    }
}
