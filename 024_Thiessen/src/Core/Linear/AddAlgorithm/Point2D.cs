using System;
using System.Diagnostics;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// Mutable; every setter change is visible to all holders of the instance.
    /// </summary>
    [DebuggerDisplay("({" + nameof(X) + "}, {" + nameof(Y) + "})")]
    public class Point2D
    {
        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; } 


        /// <summary>
        /// Gets the X value of this Point.
        /// </summary>
        /// <returns></returns>
        public double GetX()
        {
            return X;
        }

        /// <summary>
        /// Gets the Y value of this Point.
        /// </summary>
        /// <returns></returns>
        public double GetY()
        {
            return Y;
        }

        /// <summary>
        /// Calculates the distance between this point and a given point.
        /// </summary>
        /// <param name="otherPoint">The point to calculate distance to.</param>
        /// <returns></returns>
        public double GetDistance(Point2D otherPoint)
        {
            return Math.Sqrt((this.X - otherPoint.X) * (this.X - otherPoint.X) + (this.Y - otherPoint.Y) * (this.Y - otherPoint.Y));
        }

        /// <summary>
        /// Calculates the distance for a given pair of X and Y.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public double GetDistance(double x, double y)
        {
            return Math.Sqrt((this.X - x) * (this.X - x) + (this.Y - y) * (this.Y - y));
        }

        /// <summary>
        /// Bounds are strict, so points on the edge count as outside, unlike
        /// Rectangle2D.ContainsPoint, which includes the perimeter. With a negative w or h, nothing
        /// is inside.
        /// </summary>
        public bool IsInsideRectangle(double x, double y, double w, double h)
        {
            return X > x && X < x + w && Y > y && Y < y + h;
        }
    }
}
