using System;
using System.Collections.Generic;

namespace Thiessen.Utilities
{
    /// <summary>
    /// Cell of a grid index: the whole parts of the coordinates in cell units.
    /// </summary>
    public struct ThiessenIndexPair : IEquatable<ThiessenIndexPair>
    {
        public ThiessenIndexPair(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// A NaN coordinate (a grid without origin yet) gives cell 0.
        /// </summary>
        public ThiessenIndexPair(double x, double y) : this(ToCell(x), ToCell(y))
        {
        }

        public int X { get; }

        public int Y { get; }

        public bool Equals(ThiessenIndexPair other)
        {
            return X == other.X && Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is ThiessenIndexPair && Equals((ThiessenIndexPair)obj);
        }

        public override int GetHashCode()
        {
            return (X * 397) ^ Y;
        }

        private static int ToCell(double value)
        {
            if (double.IsNaN(value))
            {
                return 0;
            }

            return (int)Math.Floor(Math.Max(int.MinValue, Math.Min(int.MaxValue, value)));
        }
    }

    /// <summary>
    /// Rectangle of grid cells, corners included.
    /// </summary>
    public class ThiessenSpatialIndexExtent
    {
        public ThiessenIndexPair From { get; set; }

        public ThiessenIndexPair To { get; set; }

        public IEnumerable<ThiessenIndexPair> AllIndexCells()
        {
            for (int x = From.X; x <= To.X; x++)
            {
                for (int y = From.Y; y <= To.Y; y++)
                {
                    yield return new ThiessenIndexPair(x, y);
                }
            }
        }
    }
}
