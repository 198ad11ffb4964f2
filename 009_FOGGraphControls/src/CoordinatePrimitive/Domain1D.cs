/*
 * A one-dimensional interval stored as a start point and a size, with the maximum and middle
 * derived from those two. It offers inclusive containment, strict overlap tests and unions that
 * return new intervals. Its zoom and shift operations change MinX and SizeX in place.
 */
using System;
using System.Linq;
using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    public sealed class Domain1D : IDomain1D
    {
        private readonly Point1D m_pointX;

        private readonly Size1D m_sizeX;

        public Domain1D()
        {
            m_pointX = new Point1D();
            m_sizeX = new Size1D();
        }

        public Domain1D(double point, double size)
        {
            m_pointX = new Point1D(point);
            m_sizeX = new Size1D(size);
        }

        /// <summary>
        /// Copies the values into new point and size objects, so later changes to one domain do not
        /// affect the other.
        /// </summary>
        public Domain1D(IDomain1D domain1D)
        {
            m_pointX = new Point1D(domain1D.MinX);
            m_sizeX = new Size1D(domain1D.SizeX);
        }

        public double MinX
        {
            get { return m_pointX.X; }
            set { m_pointX.X = value; }
        }

        public double SizeX
        {
            get { return m_sizeX.SizeX; }
            set { m_sizeX.SizeX = value; }
        }

        public double MaxX
        {
            get { return m_pointX.X + m_sizeX.SizeX; }
            // Keeps MinX and changes the size: for example, MinX 2 with MaxX set to 7 gives SizeX
            // 5.
            set { m_sizeX.SizeX = value - m_pointX.X; }
        }

        public double MiddleX
        {
            get { return m_pointX.X + (m_sizeX.SizeX/2.0); }
            // Moves the interval so its centre lands on the value, keeping its size.
            set { m_pointX.X = value - (m_sizeX.SizeX/2.0); }
        }

        #region IDomain1D Members

        public bool Contains(double x)
        {
            // Both ends are inclusive.
            return x >= MinX && x <= MaxX;
        }

        public bool Contains(IDomain1D domain1D)
        {
            if (domain1D == null)
                return false;
            
            return Contains(domain1D.MinX) && Contains(domain1D.MaxX);
        }

        public bool IsIntersected(IDomain1D domain1D)
        {
            if (domain1D == null)
                return false;
            
            // The overlap test is strict: [0,5] and [5,10] give 5 > 5, which is false, so
            // intervals that only touch do not count as intersecting.
            return Math.Min(MaxX, domain1D.MaxX) > Math.Max(MinX, domain1D.MinX);
        }

        public IDomain1D UnionWith(IDomain1D domain1D)
        {
            // Returns a new interval and leaves this instance unchanged.
            var minX = Math.Min(MinX, domain1D.MinX);
            var maxX = Math.Max(MaxX, domain1D.MaxX);
            return new Domain1D(minX, maxX - minX);
        }

        public IDomain1D UnionWith(double x)
        {
            var minX = Math.Min(MinX, x);
            var maxX = Math.Max(MaxX, x);
            return new Domain1D(minX, maxX - minX);
        }
        #endregion

        #region Compares Members

        public static bool operator ==(Domain1D domain1, Domain1D domain2)
        {
            return object.Equals(domain1, domain2);
        }
        public static bool operator !=(Domain1D domain1, Domain1D domain2)
        {
            return !(domain1 == domain2);
        }

        #endregion

        #region Zoom Members

        public bool Zoom(double alpha)
        {
            var newSize = SizeX*Math.Abs(alpha);
            return ZoomToSize(newSize);
        }

        public bool ZoomToSize(double size)
        {
            // MinX is worked out from the old middle before SizeX changes, so the interval grows
            // or shrinks around its centre. For example, Min 0 and Size 10 with Zoom(2) give size
            // 20 and MinX -5.
            MinX = MiddleX - (size/2);
            SizeX = size;
            return true;
        }

        public bool ZoomIn(IDomain1D domain1D)
        {
            if (domain1D != null)
            {
                MinX = domain1D.MinX;
                SizeX = domain1D.SizeX;
                return true;
            }
            return false;
        }

        public bool ZoomOut(IDomain1D domain1D)
        {
            if (domain1D != null)
            {
                // For example, this interval at 0..10 and a domain at 2..7 give alpha 2, size 20
                // and MinX -4, so the result is -4..16.
                var alphaX = SizeX/domain1D.SizeX;
                var sizeX = alphaX*SizeX;
                var minX = MinX - alphaX*(domain1D.MinX - MinX);

                MinX = minX;
                SizeX = sizeX;
                return true;
            }
            return false;
        }

        #endregion

        #region Scale Members

        public bool Scale(double from, double to)
        {
            // Shifts the interval by to minus from without changing its size.
            var alpha = to - from;
            MinX += alpha;
            return true;
        }

        #endregion

        #region Object Overrides Members

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Domain1D))
                return false;

            var d = (Domain1D)obj;

            // Compares start and size by exact equality of their double values.
            return MinX == d.MinX && SizeX == d.SizeX;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Location:{0} Size:{1}", m_pointX, m_sizeX);
        }

        #endregion
    }
}
