/*
 * Evaluates a piecewise-linear curve through the points held by the base Interpolator and extends
 * it past the first and last points along the nearest segment. Get passes x to GetSimple, which
 * picks the segment and hands its two end points to GetSimpleElementary for the straight-line
 * formula.
 */
namespace FOG.GraphControls.Calculate.Interpolators
{
    #region Using Directives

    using System;

    using FOG.Common.Properties;
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Class, that implements calculation of the approximation value associated with another point
    /// using linear techinques.
    /// </summary>
    internal class LineInterpolator: Interpolator
    {
        /// <summary>
        /// Linear approximation calculation
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Get(double x)
        {
            return GetSimple(x);
        }

        #region Simple approximation calculation. Find the closest left gap and use  simple straight line
        protected double GetSimple(double x)
        {
            double value = 0;
            // An empty interpolator has no curve, so this throws ArgumentException instead of
            // returning 0.
            if ( Count > 0 )
            {
              // At or left of the first point the first segment is extended; a single point gives
              // a flat curve at its Y. With points (0,0) and (10,20), x = -5 gives -10.
              if ( x <= m_points[0].X )
                  value = ( Count > 1 ) ?
                      GetSimpleElementary(m_points[0], m_points[1], x) : m_points[0].Y;
              else if ( x > m_points[Count - 1].X )
                  value = ( Count > 1 ) ?
                      GetSimpleElementary(m_points[Count - 2], m_points[Count - 1], x) : m_points[Count - 1].Y;
              else
                  for ( int i = 1; i < Count; i++ )
                  {
                      // Segments are half-open (X[i-1], X[i]], so an x equal to an inner point's X
                      // uses the segment on its left.
                      if(m_points[i - 1].X < x && x <= m_points[i].X)
                      {
                          value = GetSimpleElementary(m_points[i - 1], m_points[i], x);
                          break;
                      }
                  }
            }
            else
                throw new ArgumentException(Resources.ERROR_LINE_INTERPOLATOR);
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
            // A null end point leaves the result at 0.
            if(p1 != null && p2 != null)
            {
                try
                {
                    // With (0,0), (10,20) and x = 5: 0 + 20*5/10 = 10. Points added through the
                    // base Add have strictly ascending X, so the divisor is nonzero for them.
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

        #region Quadratic approximation calculation
        protected double GetQuadratic(double x)
        {
            return 0;
        }
        #endregion Quadratic approximation calculation
    }
}
