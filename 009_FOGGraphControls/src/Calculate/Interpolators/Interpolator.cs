namespace FOG.GraphControls.Calculate.Interpolators
{
    #region Using Directives
    using System;
    using System.Collections.Generic;

    using FOG.Common.Properties;
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// This holds points with strictly ascending X. Subclasses may relax that rule and supply the
    /// evaluation.
    /// </summary>
    internal abstract class Interpolator
    {
        #region Protected fields

        /// <summary>
        /// Array of approximate points
        /// </summary>
        internal List<IPoint2D> m_points = new List<IPoint2D>();

        #endregion Protected fields
        /// <summary>
        /// Approximating point by index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal IPoint2D this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < 0 || index >= Count)
                    return null;
                return m_points[index];
            }
        }      
        /// <summary>
        /// Get how many approximating points do we have
        /// </summary>
        public int Count
        {
            get
            {
                return m_points.Count;
            }
        }

        /// <summary>
        /// Add another approximating point. Points must be added in ascending X order.
        /// </summary>
        /// <param name="point"></param>
        internal virtual void Add(IPoint2D point)
        {
            if (Count > 0)
            {
                // The comparison is strict, so a duplicate X is rejected as well as a smaller one.
                if (m_points[Count - 1].X < point.X)
                    m_points.Add(point);
                else
                    throw new ArgumentException(Resources.ERROR_INTERPOLATION_ORDER_FAILURE);
            }
            else
                m_points.Add(point);
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            m_points.Clear();
        }

        /// <summary>
        /// Approximation value associated with another point
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public virtual double Get(double x)
        {
            // The base class has no interpolation, so it always returns 0.
            return 0;
        }

    }
}
