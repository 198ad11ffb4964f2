/*
 * Represents a breakpoint in the Fortune sweep-line front: an edge node between two arcs, backed
 * by a FortuneVoronoiEdge whose LeftData and RightData are the sites of those arcs.
 * IsToTheLeftFromEdge works out where the two parabolas meet at a point's Y and reports whether
 * the point lies left of that meeting point. Flipped swaps which site counts as left for this
 * test, and FlipData swaps the sites on the shared edge itself. The GetFirst and GetMost helpers
 * walk Left and Right links down through nested edge nodes to reach the nearest data node. All
 * tolerances come from the global FortuneComputation.PRECISION.
 */
using System;
using System.Diagnostics;

namespace Thiessen.Core.Classic.Fortune
{
    [DebuggerDisplay("edge {Edge.DirectionDescription} || {Edge.DataDescription}")]
    internal class FortuneFrontEdgeNode : FortuneFrontNode
    {
        public FortuneFrontEdgeNode(FortuneVoronoiEdge edge, bool flipped)
        {
            Edge = edge;
            Flipped = flipped;
        }

        public FortuneVoronoiEdge Edge { get; set; }

        public bool Flipped { get; set; }

        // returns true, if point is to the left
        public bool IsToTheLeftFromEdge(FortuneVector dataPoint)
        {
            // Swapping the site order changes the sign of dy in ParabolicCut, so it picks the
            // other intersection of the two parabolas.
            double cut = Flipped ? ParabolicCut(Edge.RightData, Edge.LeftData, dataPoint.Y) : ParabolicCut(Edge.LeftData, Edge.RightData, dataPoint.Y);

            // A point within PRECISION of the cut counts as not to the left.
            if (Math.Abs(dataPoint.X - cut) < FortuneComputation.PRECISION)
            {
                // return right false as neither left nor right
                return false;
            }

            return (dataPoint.X - cut) < 0;
        }

        /// <summary>
        /// Returns the X where the parabolas with foci point1 and point2 and directrix y = ys
        /// cross, taking the root (numerator - d) / dy. Example: foci (0,1) and (2,3), ys = 0: dy =
        /// 2, dx = 2, d1 = 1, d2 = 3, dp = 24, d ≈ 4.899, numerator = -2, so the result is (-2 -
        /// 4.899) / 2 ≈ -3.449.
        /// </summary>
        private static double ParabolicCut(FortuneVector point1, FortuneVector point2, double ys)
        {
            double x1 = point1.X;
            double y1 = point1.Y;
            double x2 = point2.X;
            double y2 = point2.Y;

            double precision = FortuneComputation.PRECISION;

            if (Math.Abs(x1 - x2) < precision && Math.Abs(y1 - y2) < precision)
            {
                // Two sites that coincide within PRECISION have no defined bisector, so this
                // throws.
                throw new Exception("Identical datapoints are not allowed!");
            }

            // A focus lying on the directrix makes its parabola a vertical ray at that focus's X;
            // with both on it, the midpoint is returned.
            if (Math.Abs(y1 - ys) < precision && Math.Abs(y2 - ys) < precision)
            {
                return ((x1 + x2) / 2.0);
            }
            if (Math.Abs(y1 - ys) < precision)
            {

                return (x1);
            }
            if (Math.Abs(y2 - ys) < precision)
            {
                return (x2);
            }

            // Foci at the same height give mirror-image parabolas that cross at the midpoint X,
            // and dy would be zero below.
            if (Math.Abs(y1 - y2) < precision)
            {
                return ((x1 + x2) / 2.0);
            }


            double dy = (y2 - y1);
            double dx = (x2 - x1);

            double d1 = (y1 - ys);
            double d2 = (y2 - ys);

            double dp = (d1 * d2 * (dx * dx + dy * dy));

            double d = Math.Sqrt(dp);

            double numerator = -(-x1 * d2 + x2 * d1);
            double resultX = (numerator - d) / dy;

            return resultX;
        }

        private static bool IsPointToLeft(FortuneVector point1, FortuneVector point2, FortuneVector dataPoint)
        {
            double x1 = point1.X;
            double y1 = point1.Y;
            double x2 = point2.X;
            double y2 = point2.Y;
            double ys = dataPoint.Y;
            double xs = dataPoint.X;

            double precision = FortuneComputation.PRECISION;

            if (Math.Abs(x1 - x2) < precision && Math.Abs(y1 - y2) < precision)
            {
                throw new Exception("Identical datapoints are not allowed!");
            }

            if (Math.Abs(y1 - ys) < precision && Math.Abs(y2 - ys) < precision)
            {
                return IsLessWithPrecision(xs, (x1 + x2) / 2f);
            }
            if (Math.Abs(y1 - ys) < precision)
            {

                return IsLessWithPrecision(xs, (x1));
            }
            if (Math.Abs(y2 - ys) < precision)
            {
                return IsLessWithPrecision(xs, (x2));
            }

            if (Math.Abs(y1 - y2) < precision)
            {
                return IsLessWithPrecision(xs, (+x1 + x2) / 2f);
            }


            double dy = (y2 - y1);
            double dx = (x2 - x1);

            double d1 = (y1 - ys);
            double d2 = (y2 - ys);

            double dp = (d1 * d2 * (dx * dx + dy * dy));

            double numerator = -(-x1 * d2 + x2 * d1);
            double e = numerator - xs * dy;

            if (!(dy > 0 ? e > 0 && (e * e) > dp : (e < 0 || (e * e) < dp)))
            {
                return false;
            }

            double sy = dy * FortuneComputation.PRECISION;
            double sx = e - sy;
            if (dy > 0)
            {
                if (sx < 0 || (sx * sx) < dp)
                {
                    return false;
                }
            }
            else
            {
                if (sx > 0 && (sx * sx) > dp)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsLessWithPrecision(double x, double cutX)
        {
            if (Math.Abs(x - cutX) < FortuneComputation.PRECISION)
            {
                // return right false as neither left nor right
                return false;
            }
            return x < cutX;
        }


        /// <summary>
        /// Changes the shared edge rather than the Flipped flag, so every node that refers to this
        /// edge sees the swap.
        /// </summary>
        public void FlipData()
        {
            FortuneVector temp = Edge.LeftData;
            Edge.LeftData = Edge.RightData;
            Edge.RightData = temp;
        }


        public FortuneFrontDataNode GetMostRightDataNode()
        {
            // Left and Right are expected to be data or edge nodes; any other type makes the cast
            // throw.
            if (Right is FortuneFrontDataNode)
            {
                return (FortuneFrontDataNode)Right;
            }

            // Goes down the right subtree's left links until it reaches a data node, which is the
            // data node next to this edge on its right.
            return ((FortuneFrontEdgeNode)Right).GetFirstLeftDataNode();
        }

        public FortuneFrontDataNode GetMostLeftDataNode()
        {
            if (Left is FortuneFrontDataNode)
            {
                return (FortuneFrontDataNode)Left;
            }

            // Mirrors GetMostRightDataNode: goes down the left subtree's right links to the data
            // node next to this edge on its left.
            return ((FortuneFrontEdgeNode)Left).GetFirstRightDataNode();
        }

        internal FortuneFrontDataNode GetFirstRightDataNode()
        {
            if (Right is FortuneFrontDataNode)
            {
                return (FortuneFrontDataNode)Right;
            }

            return ((FortuneFrontEdgeNode)Right).GetFirstRightDataNode();
        }

        internal FortuneFrontDataNode GetFirstLeftDataNode()
        {
            if (Left is FortuneFrontDataNode)
            {
                return (FortuneFrontDataNode)Left;
            }

            return ((FortuneFrontEdgeNode)Left).GetFirstLeftDataNode();
        }
    }
}
