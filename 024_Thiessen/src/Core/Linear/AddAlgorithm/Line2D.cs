using System;
using System.Collections.Generic;
using System.Diagnostics;
using Thiessen.Core.Linear.AddAlgorithm;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    [DebuggerDisplay("line {Start} - {End}")]
    public class Line2D
    {
        public Line2D()
        {
        }

        public Line2D(Point2D start, Point2D end)
        {
            Start = start;
            End = end;
        }

        public Line2D(double x1, double y1, double x2, double y2)
        {
            Start = new Point2D(x1, y1);
            End = new Point2D(x2, y2);
        }

        public Point2D Start { get; set; }

        public Point2D End { get; set; }

        public double GetX1() {
            return Start.X;
        }

        public double GetY1() {
            return Start.Y;
        }

        public double GetX2() {
            return End.X;
        }

        public double GetY2() {
            return End.Y;
        }

        public static int RelativeCCW(double x1, double y1, double x2, double y2,
            double pointX, double pointY)
        {
            // Returns -1, 0 or 1 from the negated cross product of (end - start) and (point -
            // start). Start (0,0), end (1,0), point (0,1): the cross product is 1, so the result
            // is -1. Zero means the point is collinear with the line.
            return -Math.Sign((x2 - x1) * (pointY - y1) - ((pointX - x1) * (y2 - y1)));
        }

        public int RelativeCCW(double pointX, double pointY)
        {
            return RelativeCCW(Start.X, Start.Y, End.X, End.Y, pointX, pointY);
        }

        public void SetLine(Point2D start, Point2D end) {
            Start = start;
            End = end;
        }

        public bool IntersectsLine(Line2D line) {
            return IntersectsLine(line.Start.X, line.Start.Y, line.End.X, line.End.Y);
        }

        /// <summary>
        /// Tests only whether the infinite line through this segment separates the two given
        /// endpoints; it never checks whether the crossing lies within this segment's own extent.
        /// An endpoint lying exactly on the line counts as intersecting.
        /// </summary>
        public bool IntersectsLine(double x1, double y1, double x2, double y2) {
            //Linie nicht vertikal
            if ((Start.X) != (End.X)) {
                // This line is y = steigung * (x - Start.X) + Start.Y. Start.X differs from End.X
                // here, so the division is defined.
                double steigung = (End.Y - Start.Y) / (End.X - Start.X);
                // b and s are signed vertical offsets of the two given endpoints from this line.
                // Opposite signs, or a zero, put them on different sides. Line (0,0)-(2,2) against
                // (0,1)-(1,0) gives b = -1 and s = 1, so the result is true.
                double b = steigung * (x1 - Start.X) + Start.Y - y1;
                double s = steigung * (x2 - Start.X) + Start.Y - y2;
                return (b >= 0.0 && s <= 0.0) || (b <= 0.0 && s >= 0.0);
            }
            //Linie vertikal
            else if ((Start.Y) != (End.Y)) {
                // Reached only when Start.X equals End.X, so umgekehrte is 0 and b2, s2 reduce to
                // horizontal offsets Start.X - x.
                double umgekehrte = (End.X - Start.X) / (End.Y - Start.Y);
                double b2 = umgekehrte * (y1 - Start.Y) + Start.X - x1;
                double s2 = umgekehrte * (y2 - Start.Y) + Start.X - x2;
                return (b2 >= 0.0 && s2 <= 0.0) || (b2 <= 0.0 && s2 >= 0.0);
            }
            else {
                // Start and End coincide, so there is no direction to test against, and the result
                // is false.
                return false;
            }
        }



        public double GetLineSegmentDistance(Point2D point) {
            // len is the projection parameter t of the point onto the line: 0 at Start and 1 at
            // End. For Start (0,0), End (4,0) and point (2,3), t = 8 / 16 = 0.5, the foot is (2,0)
            // and the distance is 3.
            double len = CalculateParametrizedEquationRatio(point.X, point.Y);
            if (len >= 0 && len <= 1) {
                double iX = Start.X + len * (End.X - Start.X);
                double iY = Start.Y + len * (End.Y - Start.Y);
                return ThiessenUtils.GetDistance(point.X, point.Y, iX, iY);

            }
            else {
                // Outside [0,1] the nearest point of the segment is the nearer endpoint.
                if (len < 0) {
                    return ThiessenUtils.GetDistance(point.X, point.Y, Start.X, Start.Y);
                }

                if (len > 1) {
                    return ThiessenUtils.GetDistance(point.X, point.Y, End.X, End.Y);
                }

            }
            // Reached only when len is NaN, which happens when Start equals End (0 / 0). Every
            // comparison fails, so a zero-length line reports Double.MaxValue.
            return Double.MaxValue;
        }

        /// <summary>
        /// Parametrisierung der Geradengleichung und Bestimmung des Parameters der Projektion des Punktes auf die Gerade
        /// </summary>
        private double CalculateParametrizedEquationRatio(double px, double py) {
            // Divides by the squared length, computed as distance times distance.
            return (((px - Start.X) * (End.X - Start.X) + (py - Start.Y) * (End.Y - Start.Y))
                / (Start.GetDistance(End) * Start.GetDistance(End)));
        }

        /// <summary>
        /// The rectangle spans x..x+w and y..y+h. An edge crossing requires the segment and the
        /// edge each to separate the other's endpoints.
        /// </summary>
        public bool IntersectsRectangle(double x, double y, double w, double h) {
            if (Start.IsInsideRectangle(x, y, w, h) || End.IsInsideRectangle(x, y, w, h)) {
                return true;
            }
            bool intersectsTop = IntersectsLine(x, y, x + w, y) && new Line2D(x, y, x + w, y).IntersectsLine(this);
            bool intersectsLeft = IntersectsLine(x, y, x, y + h) && new Line2D(x, y, x, y + h).IntersectsLine(this);
            bool intersectsRight = IntersectsLine(x + w, y, x + w, y + h) && new Line2D(x + w, y, x + w, y + h).IntersectsLine(this);
            bool intersectsBottom = IntersectsLine(x, y + h, x + w, y + h) && new Line2D(x, y + h, x + w, y + h).IntersectsLine(this);
            return intersectsTop || intersectsLeft || intersectsRight || intersectsBottom;
        }

        /// <summary>
        /// Clips the line by rectangle based on Cohen-Sutherland algorithm. For more
        /// information see
        /// https://de.wikipedia.org/wiki/Cohen-Sutherland-Algorithmus
        /// </summary>
        /// <param name="rectangle"> the rectangle used to clip the line </param>
        /// <returns> a clipped line </returns>
        public Line2D ClipByRectangle(Rectangle2D rectangle)
        {
            Line2D line = null;
            double[] pointsX = { this.Start.X, this.End.X };
            double[] pointsY = { this.Start.Y, this.End.Y };
            double xMin = rectangle.X;
            double yMin = rectangle.Y;
            double xMax = xMin + rectangle.Width;
            double yMax = yMin + rectangle.Height;
            // Vertikal im Extent
            bool[] inextent_vertical = { true, true };
            // Horizontal im Extent
            bool[] inextent = { true, true };
            // Überhalb
            bool[] outextent_top = { true, true };
            // Rechts
            bool[] outextent_left = { true, true };
            // Unter
            bool[] outextent_bottom = { true, true };
            // Links
            bool[] outextent_right = { true, true };
            // After this loop, for each endpoint: outextent_right is true exactly when x < xMin,
            // outextent_left exactly when x > xMax, outextent_bottom exactly when y < yMin, and
            // outextent_top exactly when y > yMax. inextent and inextent_vertical are true when
            // the point is within the x range and the y range.
            for (int i = 0; i < 2; i++)
            {
                // Check Left
                if (pointsX[i] >= xMin)
                {
                    outextent_right[i] = false;
                }
                else
                {
                    outextent_left[i] = false;
                    inextent[i] = false;
                }
                // Check Right
                if (pointsX[i] <= xMax)
                {
                    outextent_left[i] = false;
                }
                else
                {
                    outextent_right[i] = false;
                    inextent[i] = false;
                }

                // Check Top
                if (pointsY[i] >= yMin)
                {
                    outextent_bottom[i] = false;
                }
                else
                {
                    outextent_top[i] = false;
                    inextent_vertical[i] = false;
                }

                // Check Bottom
                if (pointsY[i] <= yMax)
                {
                    outextent_top[i] = false;
                }
                else
                {
                    outextent_bottom[i] = false;
                    inextent_vertical[i] = false;
                }



            }

            // Komplett im Extent
            if (inextent[0] && inextent_vertical[0] && inextent_vertical[1] && inextent[1])
                return this;
            // Both endpoints beyond the same side means the segment cannot enter the rectangle, so
            // no clipped line exists.
            if (outextent_left[0] && outextent_left[1])
                return null;
            if (outextent_right[0] && outextent_right[1])
                return null;
            if (outextent_bottom[0] && outextent_bottom[1])
                return null;

            if (outextent_top[0] && outextent_top[1])
                return null;

            // Edges are tried in the order yMin, xMax, yMax, xMin, and at most two crossings are
            // kept. The yMax and xMin edges are only tried while a slot is free.
            Point2D[] intersections_points = new Point2D[2];
            int index = 0;
            if (this.IntersectsLine(xMin, yMin, xMax, yMin) && new Line2D(xMin, yMin, xMax, yMin).IntersectsLine(this))
            {
                // Schnittpunkt liegt Oben
                double x = pointsX[1]
                        + ((pointsX[0] - pointsX[1]) / (pointsY[0] - pointsY[1]) * (yMin - pointsY[1]));
                // The crossing is linear interpolation along the segment to y = yMin. From (0,-2)
                // to (2,2) with yMin = 0 the crossing is x = 2 + (-2 / -4) * (0 - 2) = 1.
                intersections_points[index] = new Point2D(x, yMin);
                index++;

            }

            if (this.IntersectsLine(xMax, yMin, xMax, yMax) && new Line2D(xMax, yMin, xMax, yMax).IntersectsLine(this))
            {
                // Schnittunkt liegt rechts
                double y = pointsY[1]
                        + ((pointsY[0] - pointsY[1]) / (pointsX[0] - pointsX[1]) * (xMax - pointsX[1]));
                intersections_points[index] = new Point2D(xMax, y);
                index++;


            }
            if (index < 2)
                if (this.IntersectsLine(xMin, yMax, xMax, yMax) && new Line2D(xMin, yMax, xMax, yMax).IntersectsLine(this))
                {
                    // Schnittpunkt liegt unten
                    double x = pointsX[1]
                            + ((pointsX[0] - pointsX[1]) / (pointsY[0] - pointsY[1]) * (yMax - pointsY[1]));
                    intersections_points[index] = new Point2D(x, yMax);
                    index++;

                }

            if (index < 2)
            {
                if (this.IntersectsLine(xMin, yMin, xMin, yMax) && new Line2D(xMin, yMin, xMin, yMax).IntersectsLine(this))
                {
                    // Schnitt links
                    double y = pointsY[1]
                            + ((pointsY[0] - pointsY[1]) / (pointsX[0] - pointsX[1]) * (xMin - pointsX[1]));
                    intersections_points[index] = new Point2D(xMin, y);
                    index++;

                }
            }

            // Two crossings form the clipped line. With one crossing, the endpoint inside the
            // rectangle is kept. If no endpoint is inside, or there are no crossings, the result
            // is null.
            if (index == 2)
            {
                line = new Line2D(intersections_points[0], intersections_points[1]);
            }
            else if (index == 1)
            {
                if ((inextent[0]) && (inextent_vertical[0]))
                {
                    // The clipped line shares this line's Start object, so Scale or Round on the
                    // result also moves this line.
                    line = new Line2D(this.Start, intersections_points[0]);
                }
                else if ((inextent[1]) && (inextent_vertical[1]))
                {
                    line = new Line2D(this.End, intersections_points[0]);
                }
            }
            return line;
        }

        /// <summary>
        /// Clips the line by rectangle using the intersections of the line with the
        /// edges of the rectangle.
        /// </summary>
        /// <param name="extent"> an extent (rectangle) that should be used to crop the line </param>
        /// <returns> a cropped line or null if the line lies outside the extent </returns>
        public Line2D ClipByRectangle2(Rectangle2D extent)
        {

            // A degenerate extent cannot contain any part of a line.
            if (extent.IsDegenerated)
            {
                return null;
            }
            double minX = Math.Min(this.Start.X, this.End.X);
            double minY = Math.Min(this.Start.Y, this.End.Y);
            double maxX = Math.Max(this.Start.X, this.End.X);
            double maxY = Math.Max(this.Start.Y, this.End.Y);
            // If the bounding box of the segment lies inside the extent, the whole segment does,
            // and this same instance is returned rather than a copy.
            if ((extent.XMin <= minX && minX <= extent.XMax && extent.XMin <= maxX && maxX <= extent.XMax
                    && extent.YMin <= minY && minY <= extent.YMax && extent.YMin <= maxY && maxY <= extent.YMax))
            {
                return this;
            }
            List<Point2D> intersectionsInExtent = new List<Point2D>();
            List<Point2D> intersections = this.GetIntersections(extent);
            foreach (Point2D p in intersections)
            {
                // The line stripe filter has already been applied, so this keeps only crossings
                // that also lie on the extent's boundary range.
                if (extent.PointFitsExtent(p))
                {
                    intersectionsInExtent.Add(p);
                }
            }
            if (intersectionsInExtent.Count == 0)
            {
                return null;
            }
            if (intersectionsInExtent.Count == 1)
            {
                // With one crossing, the endpoint inside the extent is kept. If both or neither
                // endpoint is inside, control falls through to the null at the end.
                if (extent.ContainsPoint(this.End) && !extent.ContainsPoint(this.Start))
                {
                    return new Line2D(intersectionsInExtent[0], this.End);
                }
                else if (!extent.ContainsPoint(this.End) && extent.ContainsPoint(this.Start))
                {
                    return new Line2D(this.Start, intersectionsInExtent[0]);
                }
            }
            else if (intersectionsInExtent.Count == 2)
            {
                // Orders the two crossings by distance from Start, so the clipped line keeps this
                // line's direction.
                if (this.Start.GetDistance(intersectionsInExtent[0]) < this.Start.GetDistance(intersectionsInExtent[1]))
                {
                    return new Line2D(intersectionsInExtent[0], intersectionsInExtent[1]);
                }
                else
                {
                    return new Line2D(intersectionsInExtent[1], intersectionsInExtent[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Calculates all intersections of the extent and the line.
        /// </summary>
        /// <param name="extent"> the extent </param>
        /// <returns> all intersections of the extent and the line </returns>
        private List<Point2D> GetIntersections(Rectangle2D extent)
        {
            // Crossings are collected in the order top, bottom, right, left. A crossing is kept
            // only when it lies within this segment's stripe, so hits on the infinite line beyond
            // the ends are dropped.
            List<Point2D> intersections = new List<Point2D>();

            Point2D top = ThiessenUtils.GetIntersectionPoint(extent.GetTopEdge(), this);
            if (top != null && this.IsInLineStripe(top))
            {
                intersections.Add(top);
            }
            Point2D bottom = ThiessenUtils.GetIntersectionPoint(extent.GetBottomEdge(), this);
            if (bottom != null && this.IsInLineStripe(bottom))
            {
                intersections.Add(bottom);
            }
            Point2D right = ThiessenUtils.GetIntersectionPoint(extent.GetRightEdge(), this);
            if (right != null && this.IsInLineStripe(right))
            {
                intersections.Add(right);
            }
            Point2D left = ThiessenUtils.GetIntersectionPoint(extent.GetLeftEdge(), this);
            if (left != null && this.IsInLineStripe(left))
            {
                intersections.Add(left);
            }
            return intersections;
        }

        /// <summary>
        /// Determines if the given point is within the stripe of the specified line
        /// </summary>
        /// <param name="point"> the point to be checked </param>
        /// <returns> true if the point is within this line stripe, otherwise false </returns>
        public bool IsInLineStripe(Point2D point)
        {
            if (point == null)
            {
                return false;
            }
            return ThiessenUtils.IsPointInLineStripe(point, Start, End);
        }

        /// <summary>
        /// Determines if the given line is to the left of this line by determining if its
        /// start point is to the left of this line
        /// </summary>
        /// <param name="line"> a line to check if it is to the left of this line </param>
        /// <returns> true if the given line is to the left </returns>
        public bool IsLineToLeft(Line2D line) {
            // Sign of the cross product of this direction and (line.Start - Start). The test is <=
            // 0, so a start point on this line also counts as left. The other line's End is never
            // looked at.
            return ((End.X - Start.X) * (line.Start.Y - Start.Y)
                    - (line.Start.X - Start.X) * (End.Y - Start.Y)) <= 0.0;
        }

        /// <summary>
        /// Determines if the line is empty, i.e. the distance between start and end
        /// is below epsilon.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Uses ThiessenUtils.Epsilon, so lines shorter than it count as empty even when
                // Start and End differ.
                return (Start.GetDistance(End) < ThiessenUtils.Epsilon);
            }
        }

        /// <summary>
        /// Scales the line by a ratio
        /// </summary>
        /// <param name="ratio"> valuePt(x,y) = valuePt(x,y) * ratio </param>
        public void Scale(double ratio)
        {
            // Mutates the Point2D objects in place. Any other line sharing them, such as one
            // returned by the clip methods, is scaled too.
            Start.X *= ratio;
            Start.Y *= ratio;
            End.X *= ratio;
            End.Y *= ratio;
        }

        /// <summary>
        /// Rounds the line to the specified decimal place
        /// </summary>
        /// <param name="decimalPlaces"> specified decimal place </param>
        public void Round(int decimalPlaces)
        {
            // Math.Round without a MidpointRounding argument rounds halves to even, so 2.5 rounded
            // to 0 places gives 2.
            Start.X = Math.Round(Start.X, decimalPlaces);
            Start.Y = Math.Round(Start.Y, decimalPlaces);
            End.X = Math.Round(End.X, decimalPlaces);
            End.Y = Math.Round(End.Y, decimalPlaces);
        }

    }
}
