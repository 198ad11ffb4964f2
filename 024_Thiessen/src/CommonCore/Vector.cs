using System;

namespace Thiessen.CommonCore
{
    /// <summary>
    /// Planar point of the diagram builders. Equality compares the coordinates rounded to
    /// <see cref="RoundingDigits"/> decimals, so vertices computed twice for one place match.
    /// </summary>
    public class Vector
    {
        public Vector()
        {
        }

        public Vector(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Vector(Vector vector) : this(vector.X, vector.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        protected virtual int RoundingDigits
        {
            get { return 10; }
        }

        public void SetValues(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static double Dist(Vector first, Vector second)
        {
            return Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Vector;
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Math.Round(X, RoundingDigits) == Math.Round(other.X, RoundingDigits)
                   && Math.Round(Y, RoundingDigits) == Math.Round(other.Y, RoundingDigits);
        }

        public override int GetHashCode()
        {
            return Math.Round(X, RoundingDigits).GetHashCode() ^ (Math.Round(Y, RoundingDigits).GetHashCode() * 31);
        }
    }

    /// <summary>
    /// Vector that also records the data items (sites) on its left and right side, as a border
    /// walk needs them.
    /// </summary>
    public class Vector<T> : Vector where T : class
    {
        public Vector()
        {
        }

        public Vector(double x, double y) : base(x, y)
        {
        }

        public Vector(Vector<T> vector) : base(vector)
        {
        }

        public T Left { get; set; }

        public T Right { get; set; }
    }
}
