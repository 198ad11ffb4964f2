using System;
using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Domain2D of point.
    /// </summary>
    public sealed class Domain2D : IDomain2D
    {
        #region Member Variables

        // The Zoom default multiple ratio.
        const double DEFAULT_ZOOM_RATIO = 2;

        // Control the bound of domain.
        private readonly IPoint2D m_point;
        /// <summary>
        /// The domain is stored as a corner point plus a size; setters that can make a size
        /// negative call AdjustSizesToBePositive so the point stays the minimum corner.
        /// </summary>
        private readonly ISize2D m_size;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of some data values.
        /// </summary>
        public Domain2D()
        {
            // Get point
            m_point = new Point2D();

            // Get size
            m_size = new Size2D();
        }

        /// <summary>
        /// Constructor of two data values.
        /// </summary>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        public Domain2D(double pointX, double pointY)
            : this(pointX, pointY, 0, 0)
        {
        }

        /// <summary>
        /// Constructor of four data values.
        /// </summary>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        /// <param name="sizeX"></param>
        /// <param name="sizeY"></param>
        public Domain2D(double pointX, double pointY, double sizeX, double sizeY)
        {
            // Get point
            m_point = new Point2D(pointX, pointY);

            // Get size
            m_size = new Size2D(sizeX, sizeY);

            // Adjust to be positive
            AdjustSizesToBePositive();
        }

        /// <summary>
        /// Constructor of point and size
        /// </summary>
        /// <param name="point"></param>
        /// <param name="size"></param>
        public Domain2D(IPoint2D point, ISize2D size)
        {
            // Get point
            m_point = new Point2D(point.X, point.Y);

            // Get size
            m_size = new Size2D(size.SizeX, size.SizeY);

            // Adjust to be positive
            AdjustSizesToBePositive();
        }

        /// <summary>
        /// Constructor of two points
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        public Domain2D(IPoint2D startPoint, IPoint2D endPoint)
        {
            // Get point
            m_point = new Point2D(startPoint.X, startPoint.Y);

            // Get size
            m_size = new Size2D(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);

            // Adjust to be positive
            AdjustSizesToBePositive();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="domain2D"></param>
        public Domain2D(IDomain2D domain2D)
        {
            // Get point
            m_point = new Point2D(domain2D.MinX, domain2D.MinY);

            // Get size
            m_size = new Size2D(domain2D.SizeX, domain2D.SizeY);

            // Adjust to be positive
            AdjustSizesToBePositive();
        }
        #endregion

        #region Properties

        /// <summary>
        /// MinX accessor
        /// </summary>
        public double MinX
        {
            get
            {
                return m_point.X;
            }
            set
            {
                m_point.X = value;
            }
        }

        /// <summary>
        /// MinY accessor
        /// </summary>
        public double MinY
        {
            get
            {
                return m_point.Y;
            }
            set
            {
                m_point.Y = value;
            }
        }

        /// <summary>
        /// Min overrider
        /// </summary>
        public IPoint2D Min
        {
            get
            {
                return new Point2D(MinX, MinY);
            }
            set
            {
                if (value != null)
                {
                    MinX = value.X;
                    MinY = value.Y;
                }
            }
        }

        /// <summary>
        /// SizeX accessor
        /// </summary>
        public double SizeX
        {
            get
            {
                return m_size.SizeX;
            }
            set
            {
                // Setting a negative size moves MinX down instead, e.g. MinX 10 with SizeX -4
                // becomes MinX 6, SizeX 4.
                m_size.SizeX = value;
                AdjustSizesToBePositive();
            }
        }
        /// <summary>
        /// SizeY accessor
        /// </summary>
        public double SizeY
        {
            get
            {
                return m_size.SizeY;
            }
            set
            {
                m_size.SizeY = value;
                AdjustSizesToBePositive();
            }
        }

        /// <summary>
        /// Size accessor
        /// </summary>
        public ISize2D Size
        {
            get
            {
                return new Size2D(m_size.SizeX, m_size.SizeY);
            }
            set
            {
                // Unlike SizeX and SizeY, this setter does not normalise, so a negative size stays
                // negative until the next adjustment.
                if (value != null)
                {
                    m_size.SizeX = value.SizeX;
                    m_size.SizeY = value.SizeY;
                }
            }
        }

        /// <summary>
        /// Returns if SizeX is 0.
        /// </summary>
        bool IsEmptyX
        {
            // Exact comparison with zero; a tiny nonzero size counts as not empty.
            get { return SizeX == 0; }
        }

        /// <summary>
        /// Returns if SizeY is 0.
        /// </summary>
        bool IsEmptyY
        {
            get { return SizeY == 0; }
        }

        /// <summary>
        /// Returns if the entire domain is 0.
        /// </summary>
        public bool IsEmpty
        {
            // A domain with zero width or zero height counts as empty, even if the other axis has
            // extent.
            get { return IsEmptyX || IsEmptyY; }
        }

        /// <summary>
        ///  MaxX accessor
        /// </summary>
        public double MaxX
        {
            get
            {
                return m_point.X + m_size.SizeX;
            }
            set
            {
                // Keeps MinX fixed and changes only the size; a value below MinX leaves SizeX
                // negative because no adjustment follows.
                m_size.SizeX = value - m_point.X;
            }
        }

        /// <summary>
        /// MaxY accessor
        /// </summary>
        public double MaxY
        {
            get
            {
                return m_point.Y + m_size.SizeY;
            }
            set
            {
                m_size.SizeY = value - m_point.Y;
            }
        }

        /// <summary>
        /// Max overrider
        /// </summary>
        public IPoint2D Max
        {
            get
            {
                return new Point2D(MaxX, MaxY);
            }
            set
            {
                if (value != null)
                {
                    MaxX = value.X;
                    MaxY = value.Y;
                }
            }
        }

        /// <summary>
        /// MiddleX accessor
        /// </summary>
        public double MiddleX
        {
            get
            {
                return m_point.X + m_size.SizeX / 2;
            }
            set
            {
                // Moves the domain so its centre lands on the value, keeping the size: SizeX 10
                // and value 50 give MinX 45.
                m_point.X = value - m_size.SizeX / 2;
            }
        }

        /// <summary>
        /// MiddleY accessor
        /// </summary>
        public double MiddleY
        {
            get
            {
                return m_point.Y + m_size.SizeY / 2;
            }
            set
            {
                m_point.Y = value - m_size.SizeY / 2;
            }
        }

        /// <summary>
        /// Middle overrider
        /// </summary>
        public IPoint2D Middle
        {
            get
            {
                return new Point2D(MiddleX, MiddleY);
            }
            set
            {
                if (value != null)
                {
                    MiddleX = value.X;
                    MiddleY = value.Y;
                }
            }
        }

        /// <summary>
        /// MaxSizeX accessor
        /// </summary>
        public double MaxSizeX
        {
            get
            {
                return m_point.X + m_size.SizeX;
            }
            set
            {
                // Unlike MaxX, a value below MinX makes it the new minimum and keeps the old MinX
                // as the maximum: MinX 10 and value 4 give MinX 4, SizeX 6.
                if (value > m_point.X)
                {
                    m_size.SizeX = value - m_point.X;
                }
                else
                {
                    m_size.SizeX = m_point.X - value;
                    m_point.X = m_point.X - m_size.SizeX;
                }
                AdjustSizesToBePositive();
            }
        }

        /// <summary>
        /// MaxSizeY accessor
        /// </summary>
        public double MaxSizeY
        {
            get
            {
                return m_point.Y + m_size.SizeY;
            }
            set
            {
                if (value > m_point.Y)
                {
                    m_size.SizeY = value - m_point.Y;
                }
                else
                {
                    m_size.SizeY = m_point.Y - value;
                    m_point.Y = m_point.Y - m_size.SizeY;
                }
                AdjustSizesToBePositive();
            }
        }

        /// <summary>
        /// MaxSize overrider
        /// </summary>
        public IPoint2D MaxSize
        {
            get
            {
                return new Point2D(MaxSizeX, MaxSizeY);
            }
            set
            {
                if (value != null)
                {
                    MaxSizeX = value.X;
                    MaxSizeY = value.Y;
                }
            }
        }

        /// <summary>
        /// Domain of X in a rectangularis 
        /// </summary>
        public IDomain1D DomainX
        {
            get
            {
                // Returns a new Domain1D each time, so changing the returned object has no effect
                // until it is assigned back.
                return new Domain1D(MinX, SizeX);
            }
            set
            {
                if (value != null)
                {
                    // MinX is written before SizeX so that a negative size is normalised against
                    // the new minimum.
                    MinX = value.MinX;
                    SizeX = value.SizeX;
                    AdjustSizesToBePositive();
                }
            }
        }

        /// <summary>
        /// Domain of Y in a rectangularis
        /// </summary>
        public IDomain1D DomainY
        {
            get
            {
                return new Domain1D(MinY, SizeY);
            }
            set
            {
                if (value != null)
                {
                    // A one-dimensional domain keeps its bounds in MinX and SizeX whatever the
                    // axis, so the Y values come from those members.
                    MinY = value.MinX;
                    SizeY = value.SizeX;
                    AdjustSizesToBePositive();
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets point
        /// </summary>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        /// <param name="sizeX"></param>
        /// <param name="sizeY"></param>
        public void Set(double pointX, double pointY, double sizeX, double sizeY)
        {
            m_point.X = pointX;
            m_point.Y = pointY;
            m_size.SizeX = sizeX;
            m_size.SizeY = sizeY;
            AdjustSizesToBePositive();
        }

        /// <summary>
        /// Sets point
        /// </summary>
        /// <param name="location"></param>
        /// <param name="size"></param>
        public void Set(IPoint2D location, ISize2D size)
        {
            // Modify value
            Set(location.X, location.Y, size.SizeX, size.SizeY);
        }

        /// <summary>
        /// Sets point
        /// </summary>
        /// <param name="domain2D"></param>
        public void Set(IDomain2D domain2D)
        {
            Set(domain2D.Min, domain2D.Size);
        }

        /// <summary>
        /// Adjust to be positive
        /// </summary>
        public void AdjustSizesToBePositive()
        {
            // Flipping a negative size moves the point to the far edge, so the covered range is
            // unchanged: X 10, SizeX -4 becomes X 6, SizeX 4.
            if (m_size.SizeX < 0)
            {
                m_size.SizeX *= -1;
                m_point.X -= m_size.SizeX;
            }

            if (m_size.SizeY < 0)
            {
                m_size.SizeY *= -1;
                m_point.Y -= m_size.SizeY;
            }
        }

        /// <summary>
        /// Determines if a point is in this domain
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Contains(double x, double y)
        {
            // The test is strict, so points on the border are outside and an empty domain contains
            // nothing.
            return (x > MinX) && (y > MinY) && (x < MaxX) && (y < MaxY);
        }

        /// <summary>
        /// Determines if point is in this domain
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Contains(IPoint2D point)
        {
            return Contains(point.X, point.Y);
        }

        /// <summary>
        /// Determines if domain is in this domain
        /// </summary>
        /// <param name="testr"></param>
        /// <returns></returns>
        public bool Contains(IDomain2D testr)
        {
            // Because Contains is strict, a domain sharing an edge with this one, or equal to it,
            // is not contained.
            if (this.Contains(testr.Min) &&
               this.Contains(testr.Max) &&
               this.Contains(testr.MinX, testr.MaxY) &&
               this.Contains(testr.MaxX, testr.MinY))
            {
                return true;
            }

            return false;
        }

        /// <summary> 
        /// Expands this domain to include the area of the specified domain. 
        /// </summary> 
        /// <param name="domain"></param> 
        public void UnionWith(IDomain2D domain)
        {
            if (domain != null)
                UnionWith(domain.MinX, domain.MinY, domain.MaxX, domain.MaxY);
        }
        /// <summary>
        /// Expands this domain to include the add domain parameter.
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="minY"></param>
        /// <param name="maxX"></param>
        /// <param name="maxY"></param>
        public void UnionWith(double minX, double minY, double maxX, double maxY)
        {
            // The parameters are overwritten with the combined bounds; the result always spans
            // both rectangles, even if one is empty.
            minX = Math.Min(MinX, minX);
            maxX = Math.Max(MaxX, maxX);
            minY = Math.Min(MinY, minY);
            maxY = Math.Max(MaxY, maxY);
            Set(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Expands this domain to include the add point parameter.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void UnionWith(double x, double y)
        {
            double minX = Math.Min(MinX, x);
            double maxX = Math.Max(MaxX, x);
            double minY = Math.Min(MinY, y);
            double maxY = Math.Max(MaxY, y);
            Set(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Expands this domain to include the add point parameter.
        /// </summary>
        /// <param name="point"></param>
        public void UnionWith(IPoint2D point)
        {
            if (point != null)
                UnionWith(point.X, point.Y);
        }

        /// <summary> 
        /// Determines if this domain intersect the specified domain. 
        /// </summary> 
        /// <param name="domain2D"></param> 
        /// <returns></returns> 
        public bool IsIntersected(IDomain2D domain2D)
        {
            if (DomainX.IsIntersected(domain2D.DomainX) &&
                DomainY.IsIntersected(domain2D.DomainY))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Zoom on both X and Y according to an alpha parameter.
        /// alpha > 1 Zooms in, alpha < 1 Zooms out 
        /// </summary>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public bool Zoom(double alpha)
        {
            ZoomX(alpha);
            ZoomY(alpha);
            return true;
        }

        /// <summary>
        /// Zoom along X axis according to an alpha parameter.
        /// alpha > 1 Zooms in, aplha < 1 Zooms out 
        /// </summary>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public bool ZoomX(double alpha)
        {
            // DomainX returns a copy, so it is zoomed locally and written back to take effect.
            IDomain1D domain = DomainX;
            domain.Zoom(alpha);
            DomainX = domain;
            return true;
        }
        /// <summary>
        /// Zoom along Y axis according to an alpha parameter.
        /// alpha > 1 Zooms in, aplha < 1 Zooms out 
        /// </summary>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public bool ZoomY(double alpha)
        {
            IDomain1D domain = DomainY;
            domain.Zoom(alpha);
            DomainY = domain;
            return true;
        }

        /// <summary> 
        /// Zooms in to match the domain domain2D. 
        /// </summary> 
        /// <param name="domain2D"></param> 
        public bool ZoomIn(IDomain2D domain2D)
        {
            // A zero-width target, such as a click point, is widened to half the current width and
            // centred on that point.
            if (domain2D.SizeX == 0)
            {
                // With SizeX 100, a point click at X 30 becomes the range 5 to 55 along X.
                double deltaX = SizeX / DEFAULT_ZOOM_RATIO;
                // This modifies the caller's domain object.
                domain2D.SizeX = deltaX;
                domain2D.MiddleX = domain2D.MinX;
            }
            if (domain2D.SizeY == 0)
            {
                double deltaY = SizeY / DEFAULT_ZOOM_RATIO;
                domain2D.SizeY = deltaY;
                domain2D.MiddleY = domain2D.MinY;
            }
            IDomain1D domain = DomainX;
            domain.ZoomIn(domain2D.DomainX);
            DomainX = domain;
            domain = DomainY;
            domain.ZoomIn(domain2D.DomainY);
            DomainY = domain;
            return true;
        }

        /// <summary> 
        /// Zooms out to match the domain domain2D. 
        /// </summary> 
        /// <param name="domain2D"></param> 
        public bool ZoomOut(IDomain2D domain2D)
        {
            if (domain2D.SizeX == 0)
            {
                double deltaX = SizeX / DEFAULT_ZOOM_RATIO;
                domain2D.SizeX = deltaX;
                domain2D.MiddleX = domain2D.MinX;
            }
            if (domain2D.SizeY == 0)
            {
                double deltaY = SizeY / DEFAULT_ZOOM_RATIO;
                domain2D.SizeY = deltaY;
                domain2D.MiddleY = domain2D.MinY;
            }
            IDomain1D domain = DomainX;
            domain.ZoomOut(domain2D.DomainX);
            DomainX = domain;
            domain = DomainY;
            domain.ZoomOut(domain2D.DomainY);
            DomainY = domain;
            return true;
        }

        /// <summary> 
        /// Zooms having the distance parameter. 
        /// </summary> 
        /// <param name="size"></param> 
        public bool ZoomToSize(ISize2D size)
        {
            // If either axis size is zero nothing changes, yet true is still returned.
            if (size.SizeX == 0 || size.SizeY == 0)
            {
                return true;
            }
            IDomain1D domain = DomainX;
            domain.ZoomToSize(size.SizeX);
            DomainX = domain;
            domain = DomainY;
            domain.ZoomToSize(size.SizeY);
            DomainY = domain;
            return true;
        }

        /// <summary> 
        /// Moves the domain. 
        /// </summary> 
        /// <param name="fromPoint"></param> 
        /// <param name="toPoint"></param> 
        public bool Translate(IPoint2D fromPoint, IPoint2D toPoint)
        {
            // The shift is from minus to, the reverse of the drag direction, so content moves with
            // the pointer while the domain moves against it.
            double intervalX = fromPoint.X - toPoint.X;
            double intervalY = fromPoint.Y - toPoint.Y;
            MinX += intervalX;
            MinY += intervalY;
            return true;
        }

        /// <summary> 
        /// Moves the domain along X axis. 
        /// </summary> 
        /// <param name="intervalX"></param> 
        /// <param name="intervalY"></param> 
        public bool Translate(double intervalX, double intervalY)
        {
            MinX += intervalX;
            MinY += intervalY;
            return true;
        }

        /// <summary>
        /// Overrides the operator "==".
        /// </summary>
        /// <param name="domain2D1"></param>
        /// <param name="domain2D2"></param>
        /// <returns></returns>
        public static bool operator == (Domain2D domain2D1, Domain2D domain2D2)
        {
            return Object.Equals(domain2D1, domain2D2);
        }

        /// <summary>
        /// Overrides the operator "!=".
        /// </summary>
        /// <param name="domain2D1"></param>
        /// <param name="domain2D2"></param>
        /// <returns></returns>
        public static bool operator != (Domain2D domain2D1, Domain2D domain2D2)
        {
            return !(domain2D1 == domain2D2);
        }

        /// <summary>
        /// Is this equal to another Object?
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // It's uncommon, but if someone tries to compare a null pointer to a
            // Domain2D, we should try to accomodate them.
            if (obj == null) return false;

            if (!(obj is IDomain2D))
            {
                return false;
            }
            // The cast needs a Domain2D; another IDomain2D type that passes the check above throws
            // InvalidCastException here.
            Domain2D domain2D = (Domain2D)obj;

            // Size2D defines == as reference equality, so the point and size are compared by
            // their coordinate values.
            return (domain2D.m_point.X == m_point.X)
                && (domain2D.m_point.Y == m_point.Y)
                && (domain2D.m_size.SizeX == m_size.SizeX)
                && (domain2D.m_size.SizeY == m_size.SizeY);
        }

        public override int GetHashCode()
        {
            // The hash code is per instance, so equal-looking domains make unreliable dictionary
            // keys.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("({0},{1})", m_point, m_size);
        }
    }
}
