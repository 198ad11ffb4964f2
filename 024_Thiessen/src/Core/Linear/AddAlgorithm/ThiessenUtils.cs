using System;
using System.Collections.Generic;
using System.Linq;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// Geometry helpers of the diagram for line sites. Distance gives squared distances (to a
    /// point, or to a segment), SqrtOfDistance plain ones. Site positions are Point2D or Line2D;
    /// edge positions are Line2D or Parabola2D.
    /// </summary>
    internal static class ThiessenUtils
    {
        /// <summary>
        /// Tolerance of the diagram; static and shared, so a caller that changes it must set it
        /// back.
        /// </summary>
        public static double Epsilon = 1E-08;

        private const int CURVE_SAMPLES_PER_PIECE = 16;
        private const int BISECTION_STEPS = 60;

        #region Distances

        public static double Distance(Point2D point, Point2D otherPoint)
        {
            double dx = point.X - otherPoint.X;
            double dy = point.Y - otherPoint.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Squared distance from the point to the segment between start and end.
        /// </summary>
        public static double Distance(Point2D point, Point2D start, Point2D end)
        {
            Point2D closest = GetClosestPointOnSegment(start, end, point);
            return Distance(point, closest);
        }

        /// <summary>
        /// Squared distance from the point to a site position (point or segment).
        /// </summary>
        public static double Distance(Point2D point, object position)
        {
            var line = position as Line2D;
            if (line != null)
            {
                return Distance(point, line.Start, line.End);
            }

            return Distance(point, (Point2D)position);
        }

        public static double GetDistance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }

        public static double SqrtOfDistance(Point2D point, object position)
        {
            return Math.Sqrt(Distance(point, position));
        }

        /// <summary>
        /// Distance from the point to the endless line through the segment.
        /// </summary>
        public static double abstandPunktGerade(Point2D point, Line2D line)
        {
            double length = line.Start.GetDistance(line.End);
            if (length == 0)
            {
                return point.GetDistance(line.Start);
            }

            return Math.Abs(Cross(line.Start, line.End, point)) / length;
        }

        /// <summary>
        /// True when the first value is smaller than the second by more than Epsilon relative to
        /// their size.
        /// </summary>
        public static bool relativKleiner(double value, double otherValue)
        {
            double scale = Math.Max(1.0, Math.Max(Math.Abs(value), Math.Abs(otherValue)));
            return value < otherValue - Epsilon * scale;
        }

        /// <summary>
        /// How far the point is from being equally distant to the three sites: the largest
        /// minus the smallest distance.
        /// </summary>
        public static double GetDeviation(Point2D point, object site1, object site2, object site3)
        {
            double d1 = SqrtOfDistance(point, site1);
            double d2 = SqrtOfDistance(point, site2);
            double d3 = SqrtOfDistance(point, site3);
            return Math.Max(d1, Math.Max(d2, d3)) - Math.Min(d1, Math.Min(d2, d3));
        }

        #endregion

        #region Lines

        public static Point2D GetCenter(Point2D point, Point2D otherPoint)
        {
            return new Point2D((point.X + otherPoint.X) / 2, (point.Y + otherPoint.Y) / 2);
        }

        /// <summary>
        /// Foot of the point on the segment, kept within its ends.
        /// </summary>
        public static Point2D GetClosestPointOnLine(Line2D line, Point2D point)
        {
            return GetClosestPointOnSegment(line.Start, line.End, point);
        }

        /// <summary>
        /// Line through the point at right angles to the given line, as long as that line.
        /// </summary>
        public static Line2D GetNormalInPoint(Line2D line, Point2D point)
        {
            double dx = line.End.X - line.Start.X;
            double dy = line.End.Y - line.Start.Y;
            return new Line2D(point.X, point.Y, point.X + dy, point.Y - dx);
        }

        /// <summary>
        /// Side of the point as Line2D.RelativeCCW gives it: -1 left of the line's direction, 1
        /// right of it, 0 on it (within Epsilon).
        /// </summary>
        public static int GetPointToSegmentOrientation(Point2D point, Line2D line)
        {
            return GetPointToSegmentOrientation(line.Start, line.End, point);
        }

        public static int GetPointToSegmentOrientation(Point2D start, Point2D end, Point2D point)
        {
            double cross = Cross(start, end, point);
            if (Math.Abs(cross) <= Epsilon)
            {
                return 0;
            }

            return Line2D.RelativeCCW(start.X, start.Y, end.X, end.Y, point.X, point.Y);
        }

        /// <summary>
        /// True when the foot of the point falls between the ends of the segment.
        /// </summary>
        public static bool IsPointInLineStripe(Point2D point, Point2D start, Point2D end)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double squaredLength = dx * dx + dy * dy;
            if (squaredLength == 0)
            {
                return point.GetDistance(start) <= Epsilon;
            }

            double t = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / squaredLength;
            return t >= -Epsilon && t <= 1 + Epsilon;
        }

        public static bool IsPointInLineStripe(Point2D point, Line2D line)
        {
            return IsPointInLineStripe(point, line.Start, line.End);
        }

        /// <summary>
        /// Crossing of the endless lines through both segments; null for parallel lines.
        /// </summary>
        public static Point2D GetIntersectionPoint(Line2D line, Line2D otherLine)
        {
            double t;
            return IntersectLines(line.Start, line.End, otherLine.Start, otherLine.End, out t);
        }

        /// <summary>
        /// Crossing of the piece between two points with the endless line; null when it lies
        /// beyond the piece.
        /// </summary>
        public static Point2D GetIntersectionPoint(Point2D start, Point2D end, Line2D line)
        {
            double t;
            Point2D crossing = IntersectLines(start, end, line.Start, line.End, out t);
            if (crossing == null || t < -Epsilon || t > 1 + Epsilon)
            {
                return null;
            }

            return crossing;
        }

        /// <summary>
        /// Crossing of an edge curve with a line. For a point site the line runs from the new
        /// point to the site and only crossings on it count; else the line is endless.
        /// </summary>
        public static Point2D GetIntersectionPoint(object curve, Line2D line, bool isPointSite)
        {
            List<Point2D> crossings = IntersectCurveWithLine(curve, line);
            if (isPointSite)
            {
                crossings = crossings.Where(p => IsPointInLineStripe(p, line)).ToList();
            }

            return crossings.OrderBy(p => Distance(p, line.Start)).FirstOrDefault();
        }

        /// <summary>
        /// Crossing of an edge curve with a line nearest to the given point; null when there is
        /// none.
        /// </summary>
        public static Point2D GetIntersectionPoint(object curve, Line2D line, Point2D point)
        {
            return IntersectCurveWithLine(curve, line).OrderBy(p => Distance(p, point)).FirstOrDefault();
        }

        #endregion

        #region Centres of new nodes

        /// <summary>
        /// Points of the edge curve as far from the new point as from the edge's sites; one on
        /// each side of the new point, when the curve reaches that far.
        /// </summary>
        public static Point2D[] zentren(Point2D point, object site, object otherSite, object curve)
        {
            List<Point2D> roots = FindRootsOnCurve(curve, p => SqrtOfDistance(p, point) - SqrtOfDistance(p, site));
            return roots.Count == 0 ? null : roots.ToArray();
        }

        /// <summary>
        /// Node of three sites where the new one is a point: the place on the edge curve, on from
        /// the node, that is as far from the new point as from the edge's sites.
        /// </summary>
        public static Point2D GetCentroid(Point2D newSite, object site, object otherSite, Point2D node, object curve)
        {
            return FindNodeOnCurve(curve, node, newSite, site, otherSite);
        }

        /// <summary>
        /// Same as GetCentroid for a new segment site.
        /// </summary>
        public static Point2D GetSegmentCenter(Line2D newSite, object site, object otherSite, Point2D node, object curve)
        {
            return FindNodeOnCurve(curve, node, newSite, site, otherSite);
        }

        /// <summary>
        /// Node where the edge curve meets the bisector of the angle two segments form at their
        /// shared end (first segment: shared end to firstEnd, second: shared end to secondEnd).
        /// </summary>
        public static Point2D GetIntersectionOfBisectorAndCurve(Point2D firstEnd, Point2D sharedEnd, Point2D secondEnd, Point2D node, object curve)
        {
            var firstLine = new Line2D(sharedEnd, firstEnd);
            var secondLine = new Line2D(sharedEnd, secondEnd);
            List<Point2D> roots = FindRootsOnCurve(curve, p => abstandPunktGerade(p, firstLine) - abstandPunktGerade(p, secondLine));
            return Nearest(roots, node);
        }

        /// <summary>
        /// Node where the edge curve crosses the normal of a segment at its end: there the
        /// segment and its end point are equally distant.
        /// </summary>
        public static Point2D zentrumSegmentEnde(Point2D end, Point2D otherEnd, Point2D node, object curve)
        {
            double dx = otherEnd.X - end.X;
            double dy = otherEnd.Y - end.Y;
            List<Point2D> roots = FindRootsOnCurve(curve, p => (p.X - end.X) * dx + (p.Y - end.Y) * dy);
            return Nearest(roots, node);
        }

        /// <summary>
        /// Point on the normal of the second segment at its end point that is as far from that
        /// end point as from the first segment; of two such points the one nearer the reference.
        /// </summary>
        public static Point2D zentrumSegmentSegment(Line2D segment, Line2D endingSegment, Point2D endPoint, Point2D reference)
        {
            Point2D otherEnd = endingSegment.Start.GetDistance(endPoint) < endingSegment.End.GetDistance(endPoint) ? endingSegment.End : endingSegment.Start;
            double length = otherEnd.GetDistance(endPoint);
            if (length == 0)
            {
                return null;
            }

            double nx = -(otherEnd.Y - endPoint.Y) / length;
            double ny = (otherEnd.X - endPoint.X) / length;
            double reach = 2 * (Math.Sqrt(Distance(endPoint, segment)) + endPoint.GetDistance(reference) + length) + 1;
            var normal = new Line2D(endPoint.X - nx * reach, endPoint.Y - ny * reach, endPoint.X + nx * reach, endPoint.Y + ny * reach);
            List<Point2D> roots = FindRootsOnCurve(normal, p => p.GetDistance(endPoint) - SqrtOfDistance(p, segment));
            return Nearest(roots, reference);
        }

        private static Point2D FindNodeOnCurve(object curve, Point2D node, object newSite, object site, object otherSite)
        {
            List<Point2D> roots = FindRootsOnCurve(curve, p => SqrtOfDistance(p, newSite) - Math.Min(SqrtOfDistance(p, site), SqrtOfDistance(p, otherSite)));
            if (roots.Count == 0)
            {
                return null;
            }

            return roots.OrderBy(p => GetDeviation(p, newSite, site, otherSite)).ThenBy(p => Distance(p, node)).First();
        }

        #endregion

        #region Curves

        /// <summary>
        /// The curve as a chain of points: a segment by its ends, a parabola by its line
        /// approximation.
        /// </summary>
        private static IList<Point2D> ToChain(object curve)
        {
            var line = curve as Line2D;
            if (line != null)
            {
                return new[] { line.Start, line.End };
            }

            var parabola = curve as Parabola2D;
            if (parabola != null)
            {
                return parabola.ApproximateWithLines();
            }

            return new Point2D[0];
        }

        private static List<Point2D> IntersectCurveWithLine(object curve, Line2D line)
        {
            var result = new List<Point2D>();
            IList<Point2D> chain = ToChain(curve);
            for (int i = 1; i < chain.Count; i++)
            {
                double t;
                Point2D crossing = IntersectLines(chain[i - 1], chain[i], line.Start, line.End, out t);
                if (crossing != null && t >= -Epsilon && t <= 1 + Epsilon && !result.Any(p => Distance(p, crossing) <= Epsilon * Epsilon))
                {
                    result.Add(crossing);
                }
            }

            return result;
        }

        /// <summary>
        /// Places along the curve where the function changes its sign, refined by bisection.
        /// </summary>
        private static List<Point2D> FindRootsOnCurve(object curve, Func<Point2D, double> function)
        {
            var roots = new List<Point2D>();
            IList<Point2D> chain = ToChain(curve);
            for (int i = 1; i < chain.Count; i++)
            {
                Point2D start = chain[i - 1];
                Point2D end = chain[i];
                double previousT = 0;
                double previousValue = function(start);
                if (previousValue == 0)
                {
                    AddRoot(roots, start);
                }

                for (int step = 1; step <= CURVE_SAMPLES_PER_PIECE; step++)
                {
                    double t = (double)step / CURVE_SAMPLES_PER_PIECE;
                    double value = function(PointAt(start, end, t));
                    if (value == 0)
                    {
                        AddRoot(roots, PointAt(start, end, t));
                    }
                    else if ((previousValue < 0 && value > 0) || (previousValue > 0 && value < 0))
                    {
                        AddRoot(roots, Bisect(start, end, previousT, t, previousValue, function));
                    }

                    previousT = t;
                    previousValue = value;
                }
            }

            return roots;
        }

        private static Point2D Bisect(Point2D start, Point2D end, double low, double high, double lowValue, Func<Point2D, double> function)
        {
            for (int i = 0; i < BISECTION_STEPS; i++)
            {
                double middle = (low + high) / 2;
                double value = function(PointAt(start, end, middle));
                if ((value < 0) == (lowValue < 0))
                {
                    low = middle;
                    lowValue = value;
                }
                else
                {
                    high = middle;
                }
            }

            return PointAt(start, end, (low + high) / 2);
        }

        private static void AddRoot(List<Point2D> roots, Point2D root)
        {
            if (!roots.Any(p => p.GetDistance(root) <= Epsilon))
            {
                roots.Add(root);
            }
        }

        private static Point2D Nearest(IEnumerable<Point2D> points, Point2D reference)
        {
            return points.OrderBy(p => Distance(p, reference)).FirstOrDefault();
        }

        #endregion

        #region Basics

        private static Point2D PointAt(Point2D start, Point2D end, double t)
        {
            return new Point2D(start.X + (end.X - start.X) * t, start.Y + (end.Y - start.Y) * t);
        }

        private static double Cross(Point2D start, Point2D end, Point2D point)
        {
            return (end.X - start.X) * (point.Y - start.Y) - (end.Y - start.Y) * (point.X - start.X);
        }

        private static Point2D GetClosestPointOnSegment(Point2D start, Point2D end, Point2D point)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double squaredLength = dx * dx + dy * dy;
            if (squaredLength == 0)
            {
                return new Point2D(start.X, start.Y);
            }

            double t = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / squaredLength;
            t = Math.Max(0, Math.Min(1, t));
            return PointAt(start, end, t);
        }

        /// <summary>
        /// Crossing of the lines through (a1, a2) and (b1, b2); t is its place on the first one
        /// (0 at a1, 1 at a2). Null for parallel lines.
        /// </summary>
        private static Point2D IntersectLines(Point2D a1, Point2D a2, Point2D b1, Point2D b2, out double t)
        {
            double dax = a2.X - a1.X;
            double day = a2.Y - a1.Y;
            double dbx = b2.X - b1.X;
            double dby = b2.Y - b1.Y;
            double denominator = dax * dby - day * dbx;
            t = double.NaN;
            if (Math.Abs(denominator) <= Epsilon * Epsilon || denominator == 0)
            {
                return null;
            }

            t = ((b1.X - a1.X) * dby - (b1.Y - a1.Y) * dbx) / denominator;
            return PointAt(a1, a2, t);
        }

        #endregion
    }
}
