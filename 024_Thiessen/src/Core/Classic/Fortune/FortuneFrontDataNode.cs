/*
 * Fortune-style sweep-line front leaf that holds one input site and decides whether that leaf's
 * arc yields a circle event. The front is a binary tree linked through Parent, Left and Right; the
 * code casts leaves to data nodes and the parents it reaches between neighbouring leaves to edge
 * nodes. LeftDataNode and RightDataNode walk those links to the neighbouring leaves, and
 * EdgeToRightDataNode returns the node separating this leaf from its right neighbour.
 * CreateCircleEventIfActual combines the two neighbours, an orientation test and a circumcenter
 * into a FortuneCircleEvent. It returns the event only when the event's Y is at or past frontY,
 * within PRECISION.
 */
namespace Thiessen.Core.Classic.Fortune
{
    using System;
    using System.Diagnostics;

    [System.Diagnostics.DebuggerDisplay("{Description}")]
    class FortuneFrontDataNode : FortuneFrontNode
    {
        #region ctor

        public FortuneFrontDataNode(FortuneVector dataPoint)
        {
            this.DataPoint = dataPoint;
        }

        #endregion

        #region debugger

        /// <summary>
        /// The site of this leaf; CreateCircleEventIfActual compares sites of neighbouring leaves
        /// with == to reject triples that repeat a site.
        /// </summary>
        public FortuneVector DataPoint { get; set; }

        //Для удобства
        public string Description
        {
            get
            {
                // Rounds and then formats with F2, so a point at 3.14159 shows as X = 3.14 in the
                // debugger window.
                return string.Format("data X = {0:F2} | Y = {1:F2}", Math.Round(this.DataPoint.X, 2),
                    Math.Round(this.DataPoint.Y, 2));
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// Returns null when either neighbour is missing (this leaf is the leftmost or rightmost of
        /// the front), when any two of the three sites compare equal, or when the triple is not a
        /// left turn; otherwise builds an event with this leaf as CentralNode.
        /// </summary>
        public FortuneCircleEvent CreateCircleEventIfActual(double frontY)
        {
            FortuneFrontDataNode leftDataNode = this.LeftDataNode(); // a
            FortuneFrontDataNode rightDataNode = this.RightDataNode(); // c

            if (leftDataNode == null || rightDataNode == null ||
                leftDataNode.DataPoint == rightDataNode.DataPoint || leftDataNode.DataPoint == this.DataPoint ||
                this.DataPoint == rightDataNode.DataPoint)
            {
                return null;
            }

            // Only a strict left turn of left, this, right passes; clockwise and collinear triples
            // produce no event.
            if (!IsCcw(leftDataNode.DataPoint, this.DataPoint, rightDataNode.DataPoint))
            {
                return null;
            }

            FortuneVector center = LocateCircleCenter(leftDataNode.DataPoint, this.DataPoint, rightDataNode.DataPoint);

            // The radius consistency check runs only when both center coordinates are below 100000
            // in magnitude. Inside that range the three distances must agree pairwise within
            // PRECISION or an exception stops the computation.
            if (Math.Abs(center.X) < 100000 && Math.Abs(center.Y) < 100000)
            {
                if (Math.Abs(FortuneComputation.Dist(center, DataPoint) - FortuneComputation.Dist(center, leftDataNode.DataPoint)) >
                    FortuneComputation.PRECISION ||
                    Math.Abs(FortuneComputation.Dist(center, DataPoint) - FortuneComputation.Dist(center, rightDataNode.DataPoint)) >
                    FortuneComputation.PRECISION ||
                    Math.Abs(FortuneComputation.Dist(center, leftDataNode.DataPoint) - FortuneComputation.Dist(center, rightDataNode.DataPoint)) >
                    FortuneComputation.PRECISION)
                {
                    throw new Exception("Circle center is calculated with failure");
                }
            }

            FortuneCircleEvent newEvent = new FortuneCircleEvent()
            {
                CentralNode = this,
                LeftNode = leftDataNode,
                RightNode = rightDataNode,
                Center = center,
                IsValid = true
            };

            // An event at or beyond the current front position frontY is kept.
            if (newEvent.Y >= frontY)
            {
                return newEvent;
            }

            // An event just before frontY, closer than PRECISION, is still returned so rounding
            // error does not drop it.
            if (Math.Abs(newEvent.Y - frontY) < FortuneComputation.PRECISION)
            {
                return newEvent;
            }

            return null;
        }

        // Holds if the three points constitute a left turn
        static bool IsCcw(FortuneVector point0, FortuneVector point1, FortuneVector point2)
        {
            var x1 = point0.X;
            var y1 = point0.Y;

            var x2 = point1.X;
            var y2 = point1.Y;

            var x3 = point2.X;
            var y3 = point2.Y;

            bool arePointsCoincident = false;

            // Differences are taken from point0. Example: (0,0), (1,0), (0,1) give x21=1, y21=0,
            // x31=0, y31=1, so 1*1 > 0*0 and the method returns true.
            double x21 = (x2 - x1), y21 = (y2 - y1), x31 = (x3 - x1), y31 = (y3 - y1);

            // cross product of 2 vectors x21,y21 and x31,y31.
            // effectively this is a determinant of the following matrix, the z value is 0 becasue this is a 2D collinearity test-
            // i j k
            // x21 y21 0
            // x31 y31 0
            if (x21 * y31 > y21 * x31)
            {
                return true;
            }
            if (x21 * y31 < y21 * x31)
            {
                return false;
            }

            // Collinear points with point1 and point2 on opposite sides of point0 return false
            // here.
            if (x21 * x31 < 0 || y21 * y31 < 0)
            {
                return false;
            }

            double l1 = x21 * x21 + y21 * y21;
            double l2 = x31 * x31 + y31 * y31;

            if (l1 < l2)
            {
                if (arePointsCoincident)
                {
                    return true;
                }
            }

            return false;
        }

        // Locates the center of the circle defined by the three defining vertices of the circle event.
        static FortuneVector LocateCircleCenter(FortuneVector a, FortuneVector b, FortuneVector c)
        {
            LocateCircleCenterNew(a, b, c);
            return LocateCircleCenterOld(a, b, c);
        }

        // Locates the center of the circle defined by the three defining vertices of the circle event.
        static FortuneVector LocateCircleCenterOld(FortuneVector a, FortuneVector b, FortuneVector c)
        {
            if (a == b || b == c || a == c)
            {
                throw new Exception("Need three different points!");
            }

            // Intersects the perpendicular bisector of AC through midAC with the perpendicular
            // bisector of BC through midBC.
            var midAC_x = (a.X + c.X) / 2;
            var midAC_y = (a.Y + c.Y) / 2;
            var midBC_x = (b.X + c.X) / 2;
            var midBC_y = (b.Y + c.Y) / 2;

            double a1, b1;
            // Direction (a1, b1) is perpendicular to AC: its dot product with (c.X - a.X, c.Y -
            // a.Y) is zero. A vertical AC gets the horizontal direction (-1, 0) instead of
            // dividing by zero.
            if (a.X == c.X)
            {
                a1 = -1;
                b1 = 0;
            }
            else
            {
                a1 = (c.Y - a.Y) / (a.X - c.X);
                b1 = 1;
            }

            double a2, b2;
            // Same construction for BC, with b2 = -1 so that (a2, -1) is perpendicular to BC; a
            // vertical BC again gets (-1, 0).
            if (b.X == c.X)
            {
                a2 = -1;
                b2 = 0;
            }
            else
            {
                a2 = (b.Y - c.Y) / (b.X - c.X);
                b2 = -1;
            }

            /*
			* (a1  b1   (x   (a1*midACx + b1*midACy)
			*  a2  b2 )*  y) = (a2*midBCx + b2*midBCy)
			*/

            double det = (b2 * (midBC_x - midAC_x) - a2 * (midBC_y - midAC_y)) / (a1 * b2 - a2 * b1);

            // det is the parameter t solving midAC + t(a1, b1) = midBC + s(a2, b2) by Cramer's
            // rule. Example: a=(0,0), b=(0,2), c=(2,0) give midAC=(1,0), (a1,b1)=(0,1),
            // midBC=(1,1), (a2,b2)=(-1,-1), so t=1 and the center is (1,1). Collinear points make
            // the denominator zero; CreateCircleEventIfActual screens those out with IsCcw first.
            var bCenter = new FortuneVector(midAC_x + det * a1, midAC_y + det * b1);
            return bCenter;
        }

        static FortuneVector LocateCircleCenterNew(FortuneVector a, FortuneVector b, FortuneVector c)
        {
            if (a == b || b == c || a == c)
            {
                throw new Exception("Need three different points!");
            }

            var midAC_x = (a.X + c.X) / 2;
            var midAC_y = (a.Y + c.Y) / 2;
            var midBC_x = (b.X + c.X) / 2;
            var midBC_y = (b.Y + c.Y) / 2;

            double a1, b1;
            if (a.X == c.X)
            {
                a1 = -1;
                b1 = 0;
            }
            else
            {
                a1 = -(a.Y - c.Y) / (a.X - c.X);
                b1 = 1;
            }

            double a2, b2;
            if (b.X == c.X)
            {
                a2 = -1;
                b2 = 0;
            }
            else
            {
                a2 = -(b.Y - c.Y) / (b.X - c.X);
                b2 = 1;
            }

            if (a.X == c.X)
            {
                var x = a2/b2*(midAC_y - midBC_y) + midBC_x;
                return new FortuneVector(x, midAC_y);
            }

            if (b.X == c.X)
            {
                var x = a1/b1*(midBC_y - midAC_y) + midAC_x;
                return new FortuneVector(x, midBC_y);
            }

            var d = 2*((a.Y - c.Y)*(b.X - c.X) - (a.X - c.X)*(b.Y - c.Y));
            var numeratorBY = b.X*b.X - c.X*c.X + b.Y*b.Y - c.Y*c.Y;
            var numeratorAY = a.X*a.X - c.X*c.X + a.Y*a.Y - c.Y*c.Y;
            var determinator = (midAC_x - midBC_x + a2*midBC_y - a1*midAC_y)/(a2 - a1);
            var ay = ((b.X - c.X)*numeratorAY - (a.X - c.X)*numeratorBY)/d;
            var ax = midAC_x + a1*(ay - midAC_y);
            return new FortuneVector(ax, ay);
        }

        /// <summary>
        /// Climbs while the current node is its parent's left child and returns null on reaching
        /// the root (this is the leftmost leaf). It then steps into the parent's left subtree and
        /// follows Right links to its rightmost node, which the cast requires to be a data node.
        /// </summary>
        public FortuneFrontDataNode LeftDataNode()
        {
            FortuneFrontNode leaf = this;

            while (true)
            {
                if (leaf.Parent == null)
                {
                    return null;
                }

                if (leaf.Parent.Left != leaf)
                {
                    break;
                }

                leaf = leaf.Parent;
            }

            leaf = leaf.Parent;
            leaf = leaf.Left;
            while (leaf.Right != null)
            {
                leaf = leaf.Right;
            }

            return (FortuneFrontDataNode)leaf;
        }

        /// <summary>
        /// Mirror of LeftDataNode: climbs past right-child links, then takes the leftmost node of
        /// the first right subtree found; returns null for the rightmost leaf.
        /// </summary>
        public FortuneFrontDataNode RightDataNode()
        {
            FortuneFrontNode leaf = this;

            while (true)
            {
                if (leaf.Parent == null)
                {
                    return null;
                }

                if (leaf.Parent.Right != leaf)
                {
                    break;
                }

                leaf = leaf.Parent;
            }

            leaf = leaf.Parent;
            leaf = leaf.Right;
            while (leaf.Left != null)
            {
                leaf = leaf.Left;
            }

            return (FortuneFrontDataNode)leaf;
        }

        /// <summary>
        /// Climbs like RightDataNode but returns the first ancestor reached from its left side.
        /// That node's left subtree ends at this leaf and its right subtree starts at the right
        /// neighbour. It throws, rather than returning null, when this is the rightmost leaf.
        /// </summary>
        public FortuneFrontEdgeNode EdgeToRightDataNode()
        {
            FortuneFrontNode leaf = this;

            while (true)
            {
                if (leaf.Parent == null)
                {
                    throw new Exception("No Left Leaf found!");
                }

                if (leaf.Parent.Right != leaf)
                {
                    break;
                }

                leaf = leaf.Parent;
            }

            leaf = leaf.Parent;
            return (FortuneFrontEdgeNode)leaf;
        }

        #endregion
    }
}
