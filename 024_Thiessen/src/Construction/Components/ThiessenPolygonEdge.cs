/*
 * A straight polygon edge between two FortuneVector points, with a lazily computed, cached length.
 * Setting Start or End resets the cache to NaN, and Length recomputes it on the next read.
 * Equality ignores direction, while IsCoOriented checks it.
 */
using System;
using Thiessen.Core.Classic.Fortune;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    [System.Diagnostics.DebuggerDisplay("Length: {Length}")]
    public class ThiessenPolygonEdge : IThiessenPolygonEdge
    {
        private FortuneVector m_start, m_end;
        private double m_length;

        public ThiessenPolygonEdge()
        {
            InvalidateCachedLength();
        }

        public FortuneVector Start
        {
            get { return m_start; }
            set
            {
                m_start = value;
                InvalidateCachedLength();
            }
        }

        public FortuneVector End
        {
            get { return m_end; }
            set
            {
                m_end = value;
                InvalidateCachedLength();
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as IThiessenPolygonEdge;
            if (other == null)
            {
                return false;
            }
            return (Start.Equals(other.Start) && End.Equals(other.End))
                || (Start.Equals(other.End) && End.Equals(other.Start));
        }

        /// <summary>
        /// XOR is symmetric, so reversed edges that Equals treats as equal also share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return Start.GetHashCode() ^ End.GetHashCode();
        }

        public bool IsCoOriented(IThiessenPolygonEdge edge)
        {
         return (edge.Start.Equals(Start) && edge.End.Equals(End));
        }

        public void  Reverse()
        {
            // Swaps through the setters, so the cached length is invalidated too.
            var temp = Start;
            Start = End;
            End = temp;
        }
        public double Length
        {
            get
            {
                if (Double.IsNaN(m_length))
                {
                    m_length = CalculateLength();
                }
                return m_length;
            }
        }

        private void InvalidateCachedLength()
        {
            // NaN is the not-computed marker that Length checks.
            m_length = Double.NaN;
        }
        private double CalculateLength()
        {
            // An edge missing either endpoint reports length 0.
            if (Start == null || End == null)
            {
                return 0;
            }
            return Math.Sqrt((Start.X - End.X)*(Start.X - End.X) + (Start.Y - End.Y)*(Start.Y - End.Y));
        }
    }
}
