using System;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Event of the sweep. Events come in order of Y (the sweep direction), then of X; at equal
    /// places a circle event goes before a site event.
    /// </summary>
    internal abstract class FortuneEvent : IComparable
    {
        public abstract double X { get; }

        public abstract double Y { get; }

        protected abstract int Rank { get; }

        public int CompareTo(object obj)
        {
            var other = (FortuneEvent)obj;
            int result = Y.CompareTo(other.Y);
            if (result != 0)
            {
                return result;
            }

            result = X.CompareTo(other.X);
            return result != 0 ? result : Rank.CompareTo(other.Rank);
        }
    }

    /// <summary>
    /// The sweep reaches a site.
    /// </summary>
    internal sealed class FortuneSiteEvent : FortuneEvent
    {
        public FortuneSiteEvent(FortuneVector dataPoint)
        {
            DataPoint = dataPoint;
        }

        public FortuneVector DataPoint { get; private set; }

        public override double X
        {
            get { return DataPoint.X; }
        }

        public override double Y
        {
            get { return DataPoint.Y; }
        }

        protected override int Rank
        {
            get { return 1; }
        }
    }

    /// <summary>
    /// The arc of CentralNode shrinks to nothing at Center, the circle through the sites of the
    /// three arcs; the sweep reaches it at the far side of that circle.
    /// </summary>
    internal sealed class FortuneCircleEvent : FortuneEvent
    {
        public FortuneFrontDataNode CentralNode { get; set; }

        public FortuneFrontDataNode LeftNode { get; set; }

        public FortuneFrontDataNode RightNode { get; set; }

        public FortuneVector Center { get; set; }

        /// <summary>
        /// Cleared when one of the three arcs changes before the event comes up.
        /// </summary>
        public bool IsValid { get; set; }

        public override double X
        {
            get { return Center.X; }
        }

        public override double Y
        {
            get { return Center.Y + FortuneComputation.Dist(Center, CentralNode.DataPoint); }
        }

        protected override int Rank
        {
            get { return 0; }
        }
    }
}
