using System;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// Axis-aligned rectangle given by its minimum corner and size. With a negative Width or Height
    /// the derived maximum is the smaller bound, and ContainsPoint is false everywhere.
    /// </summary>
    public class Rectangle2D
    {
        public Rectangle2D(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double XMax
        {
            get { return this.X + this.Width; }
        }

        public double YMax
        {
            get { return this.Y + this.Height; }
        }

        // No setters exposed for these, since they're derived from what's already there.
        public double XMin
        {
            get { return this.X; }
        }

        public double YMin
        {
            get { return this.Y; }
        }

        /// <summary>
        /// Top is the YMax side, and every edge runs from its lower coordinate to its higher.
        /// </summary>
        public Line2D GetTopEdge()
        {
            return new Line2D(this.X, YMax, XMax, YMax);
        }

        public Line2D GetBottomEdge()
        {
            return new Line2D(this.X, Y, XMax, this.Y);
        }

        public Line2D GetLeftEdge()
        {
            return new Line2D(this.X, this.Y, this.X, YMax);
        }

        public Line2D GetRightEdge()
        {
            return new Line2D(XMax, Y, XMax, YMax);
        }

        /// <summary>
        /// Determines if a {x,y} point touches this rectangle's perimeter.
        /// </summary>
        /// <returns>True if point belongs to this rectangle's perimeter</returns>
        public bool CrossesPoint(double x, double y)
        {
            // Comparisons here are exact, so a point a rounding error off the perimeter is not on
            // it. PointFitsExtent is the tolerant test.
            if (((x == XMin) || (x == XMax)) && y >= YMin && y <= YMax)
                return true;

            if ((y == YMin) || (y == YMax))
                return (x >= XMin && x <= XMax);

            return false;
        }

        public bool CrossesPoint(SimpleVector point)
        {
            return CrossesPoint(point.X, point.Y);
        }

        public bool ContainsPoint(Point2D point)
        {
            return ContainsPoint(point.X, point.Y);
        }

        /// <summary>
        /// Determines if a point is within this rectangle's boundaries, including the perimeter.
        /// </summary>
        bool ContainsPoint(double x, double y)
        {
            return x >= XMin && x <= XMax && y >= YMin && y <= YMax;
        }

        /// <summary>
        /// Determines whether this rectangle consists just on one point.
        /// </summary>
        public bool IsDegenerated
        {
            get { return (XMin == XMax && YMin == YMax); }
        }

        public bool PointFitsExtent(Point2D point)
        {
            return CoordinateFitsRange(XMin, XMax, point.X, ThiessenUtils.Epsilon)
                   && CoordinateFitsRange(YMin, YMax, point.Y, ThiessenUtils.Epsilon);
        }

        static bool CoordinateFitsRange(double minCoord, double maxCoord, double coord, double precision)
        {
            return coord >= (minCoord - precision) && coord <= (maxCoord + precision);
        }

        /// <summary>
        ///  Multiplies the coordinates of this rectangle by a given ratio.
        /// </summary>
        /// <param name="ratio"></param>
        public void Scale(double ratio)
        {
            // Scales about the coordinate origin, not the rectangle's corner: ratio 2 maps (1, 1,
            // 2, 2) to (2, 2, 4, 4).
            this.X *= ratio;
            this.Y *= ratio;
            this.Height *= ratio;
            this.Width *= ratio;
        }

        public void Round(int decimalPlaces)
        {
            // Each value is rounded on its own with round-half-to-even, so XMax can drift: X 0.4
            // and Width 0.4 become 0 and 0, while X + Width rounds to 1.
            this.X = Math.Round(this.X, decimalPlaces);
            this.Y = Math.Round(this.Y, decimalPlaces);
            this.Width = Math.Round(this.Width, decimalPlaces);
            this.Height = Math.Round(this.Height, decimalPlaces);
        }
    }
}
