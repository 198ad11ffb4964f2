using System;
using Thiessen.CommonCore;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Point of the Fortune sweep: a site, a diagram vertex or a border point. Left and Right
    /// name the sites on both sides of a border point; equality rounds to
    /// FortuneComputation.ROUNDING_PRECISION decimals.
    /// </summary>
    public class FortuneVector : Vector<FortuneVector>
    {
        public FortuneVector()
        {
        }

        public FortuneVector(double x, double y) : base(x, y)
        {
        }

        public FortuneVector(FortuneVector vector) : base(vector)
        {
        }

        /// <summary>
        /// Marks a point made by clipping an edge at the extent, not a vertex of the diagram.
        /// </summary>
        public bool WasOutExtent { get; set; }

        protected override int RoundingDigits
        {
            get { return FortuneComputation.ROUNDING_PRECISION; }
        }

        /// <summary>
        /// Moves this point by the given offset.
        /// </summary>
        public void Add(FortuneVector offset)
        {
            SetValues(X + offset.X, Y + offset.Y);
        }

        public static double Distance(FortuneVector first, FortuneVector second)
        {
            return Dist(first, second);
        }
    }
}
