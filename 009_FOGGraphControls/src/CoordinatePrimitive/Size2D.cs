/*
 * Holds a mutable width and height pair; two instances compare as equal through Equals when their
 * values match, but == compares instances only.
 */
using System;
using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Define size of point.
    /// </summary>
    sealed class Size2D : ISize2D
    {
        public Size2D()
        {
            SizeX = 0;
            SizeY = 0;
        }

        /// <summary>
        /// Uses the same value for both axes, so new Size2D(3) is 3 by 3.
        /// </summary>
        public Size2D(double value)
        {
            SizeX = value;
            SizeY = value;
        }

        public Size2D(double x, double y)
        {
            SizeX = x;
            SizeY = y;
        }

        public double SizeX { get; set; }
        public double SizeY { get; set; }

        /// <summary>
        /// Two separate Size2D(1, 2) instances give false here, yet Equals on them gives true.
        /// </summary>
        public static bool operator == (Size2D size1, Size2D size2)
        {
            return Object.ReferenceEquals(size1, size2);
        }

        public static bool operator != (Size2D size1, Size2D size2)
        {
            return !(size1 == size2);
        }

        public override bool Equals(object obj)
        {
            // See Domain2D.Equals for rationale about the next line
            if (obj == null) return false;

            // Any ISize2D implementation can match, not only Size2D.
            if (!(obj is ISize2D))
            {
                return false;
            }
            ISize2D size = (ISize2D)obj;
            return ((SizeX == size.SizeX) && (SizeY == size.SizeY));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("Width={0},Height={1}", SizeX, SizeY);
        }
    }
}
