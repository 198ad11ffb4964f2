using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Define point in the plane.
    /// </summary>
    public sealed class Point2D : IPoint2D
    {
        public Point2D()
        {
            X = 0;
            Y = 0;
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Copies the coordinates; the new point does not follow later changes of the given one.
        /// </summary>
        public Point2D(IPoint2D point)
            : this(point.X, point.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public override string ToString()
        {
            return string.Format("({0}; {1})", X, Y);
        }
    }
}
