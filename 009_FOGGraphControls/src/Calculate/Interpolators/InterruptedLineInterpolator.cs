namespace FOG.GraphControls.Calculate.Interpolators
{
    #region Using Directives

    using System;

    using FOG.Common.Properties;
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Implementation of interrupted line interpolator.
    /// </summary>
    internal sealed class InterruptedLineInterpolator: Interpolator
    {
        #region Overriden members

        /// <summary>
        /// Adding points. Unlike the linear interpolator, here it is allowed to have
        /// two different level-points (approximations) at the same point. This can result
        /// unnecessary to have more then 2 approximating points at the same "x" place.
        /// </summary>
        /// <param name="point"></param>
        internal override void Add(IPoint2D point)
        {
            if (Count > 0)
            {
                // Unlike the base class, an equal X is accepted. This allows a vertical step: two
                // heights at the same X.
                if (m_points[Count - 1].X <= point.X)
                    m_points.Add(point);
                else
                    throw new ArgumentException(Resources.ERROR_INTERPOLATION_ORDER_FAILURE);
            }
            else
                m_points.Add(point);
        }

        /// <summary>
        /// Linear approximation calculation.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Get(double x)
        {
            return GetSimple(x);
        }
        
        #endregion Overriden members

        #region Simple approximation calculation. Find the closest left gap and use  simple straight line
        private double GetSimple(double x)
        {
            double value = 0;
            if (Count > 0)
            {
                // Left of the first point, the first segment is extrapolated. A single point gives
                // a constant.
                if (x <= m_points[0].X)
                    value = (Count > 1 && m_points[1].X != m_points[0].X) ?
                        GetSimpleElementary(m_points[0], m_points[1], x) : m_points[0].Y;
                else if (x > m_points[Count - 1].X)
                    value = (Count > 1 && m_points[Count - 2].X != m_points[Count - 1].X) ?
                        GetSimpleElementary(m_points[Count - 2], m_points[Count - 1], x) : m_points[Count - 1].Y;
                else
                    for (int i = 1; i < Count; i++)
                    {
                        // The left bound is exclusive. At a step X the segment ending at that X is
                        // used, so the value is the height before the jump.
                        if (m_points[i - 1].X < x && x <= m_points[i].X)
                        {
                            value = GetSimpleElementary(m_points[i - 1], m_points[i], x);
                            break;
                        }
                    }
            }
            else
                throw new ArgumentException(Resources.ERROR_INTERRUPTED_LINE_INTERPOLATOR);
            return value;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static private double GetSimpleElementary(IPoint2D p1, IPoint2D p2, double x)
        {
            double value = 0;
            if(p1 != null && p2 != null)
            {
                try
                {
                    // Example: (0,10) and (4,18) at x=1 give 10 + 8*1/4 = 12. Two points with
                    // equal X divide by zero in floating point, which gives Infinity or NaN rather
                    // than an exception, so the catch does not handle that case.
                    value = p1.Y + (p2.Y - p1.Y) * (x - p1.X) / (p2.X - p1.X);
                }
                catch(Exception)
                {
                    value = (p1.Y + p2.Y)/2;
                }
            }
            return value;
        }

        #endregion Simple approximation calculation. Find the closest left gap and use  simple straight line

    }
}
