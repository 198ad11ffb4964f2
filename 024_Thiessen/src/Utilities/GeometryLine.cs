/*
 * Holds one straight piece from a start point to an end point and answers plane questions about
 * it. These are its length, the distance of a point to it, whether its endless line separates two
 * points, and where that line crosses another. The coordinates have private setters and change
 * only through Initialize.
 */
using System;
using Thiessen.CoreGeometry;

namespace Thiessen.Utilities
{
    /// <summary>
    /// Straight line piece in plain coordinates, reusable through Initialize.
    /// </summary>
    public class GeometryLine
    {
        public GeometryLine()
        {
        }

        public GeometryLine(double startX, double startY, double endX, double endY)
        {
            Initialize(startX, startY, endX, endY);
        }

        public double StartX { get; private set; }

        public double StartY { get; private set; }

        public double EndX { get; private set; }

        public double EndY { get; private set; }

        public double Length
        {
            get { return Math.Sqrt((EndX - StartX) * (EndX - StartX) + (EndY - StartY) * (EndY - StartY)); }
        }

        public void Initialize(double startX, double startY, double endX, double endY)
        {
            StartX = startX;
            StartY = startY;
            EndX = endX;
            EndY = endY;
        }

        public void Initialize(IEnginePoint start, IEnginePoint end)
        {
            Initialize(start.X, start.Y, end.X, end.Y);
        }

        /// <summary>
        /// Shortest distance from the point to this piece (not to its endless line).
        /// </summary>
        public double GetDistanceFromPoint(double x, double y)
        {
            double dx = EndX - StartX;
            double dy = EndY - StartY;
            double squaredLength = dx * dx + dy * dy;
            // A zero-length piece has no direction, so the point's distance from the start is
            // returned; this also avoids dividing by zero below.
            if (squaredLength == 0)
            {
                return Math.Sqrt((x - StartX) * (x - StartX) + (y - StartY) * (y - StartY));
            }

            // t projects the point onto the line in units of the piece length: 0 at the start, 1
            // at the end.
            double t = ((x - StartX) * dx + (y - StartY) * dy) / squaredLength;
            // Clamping picks the nearer end when the projection falls outside the piece. For
            // example, with start (0,0), end (10,0) and point (15,3), t is 1.5 and becomes 1, so
            // the nearest point is (10,0) and the distance is sqrt(34), about 5.83.
            t = Math.Max(0, Math.Min(1, t));
            double nearestX = StartX + t * dx;
            double nearestY = StartY + t * dy;
            return Math.Sqrt((x - nearestX) * (x - nearestX) + (y - nearestY) * (y - nearestY));
        }

        /// <summary>
        /// True when the two points lie strictly on opposite sides of the endless line.
        /// </summary>
        public bool SeparatesTwoPoints(double x1, double y1, double x2, double y2)
        {
            double side1 = Side(x1, y1);
            double side2 = Side(x2, y2);
            // A point exactly on the line has side 0 and never counts as separated.
            return (side1 > 0 && side2 < 0) || (side1 < 0 && side2 > 0);
        }

        public bool SeparatesTwoPoints(IEnginePoint first, IEnginePoint second)
        {
            return SeparatesTwoPoints(first.X, first.Y, second.X, second.Y);
        }

        /// <summary>
        /// Crossing of the endless lines through both pieces; double.MaxValue for parallel lines.
        /// </summary>
        public void GetIntersection(GeometryLine other, out double x, out double y)
        {
            double dx1 = EndX - StartX;
            double dy1 = EndY - StartY;
            double dx2 = other.EndX - other.StartX;
            double dy2 = other.EndY - other.StartY;
            // Cross product of the two directions; zero means parallel or collinear lines, or a
            // zero-length piece.
            double denominator = dx1 * dy2 - dy1 * dx2;
            if (denominator == 0)
            {
                x = double.MaxValue;
                y = double.MaxValue;
                return;
            }

            // For example, with this piece (0,0)-(2,2) and the other (0,2)-(2,0), the denominator
            // is -8 and t = (0*-2 - 2*2)/-8 = 0.5, giving (1,1). A t outside [0,1] still yields a
            // point, which lies beyond this piece.
            double t = ((other.StartX - StartX) * dy2 - (other.StartY - StartY) * dx2) / denominator;
            x = StartX + t * dx1;
            y = StartY + t * dy1;
        }

        private double Side(double x, double y)
        {
            // Cross product sign: positive to the left of the start-to-end direction when y grows
            // upward, negative to the right, zero on the line.
            return (EndX - StartX) * (y - StartY) - (EndY - StartY) * (x - StartX);
        }
    }
}
