namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using directives
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    using FOG.Common;
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;
    #endregion

    /// <summary>
    /// 
    /// </summary>
    internal class GroundLevelObject:ConstructObject, IGroundLevelObject
    {
        #region Protected fields

        protected List<IPoint2D> m_points = new List<IPoint2D>();

        #endregion Protected fields

        #region IGroundLevelObject Members

        /// <summary>
        /// Spatial point by index;
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IPoint2D this[int index]
        {
            set
            {
                // Any out-of-range index, including a negative one, appends the point through Add
                // with its order checks instead of throwing.
                if (index >= 0 && index < Count)
                    m_points[index] = value;
                else
                    Add(value);
            }
            get
            {
                // An out-of-range index returns null rather than throwing.
                if (index >= 0 && index < Count)
                    return m_points[index];
                else
                    return null;
            }
        }

        /// <summary>
        /// Number of elements contained in the structure
        /// </summary>
        public int Count
        {
            get
            {
                return m_points.Count;
            }
        }
        
        /// <summary>
        /// Add a 2-dimensional spatial point to the ground level structure
        /// </summary>
        /// <param name="point2D"></param>
        public void Add(IPoint2D point2D)
        {
            // Point must be valid - otherwise exception
            if (m_points.Count > 0)
            {
                IPoint2D lastPoint = m_points[m_points.Count - 1];
                // Points must come in non-decreasing X order so the profile can be interpolated
                // and drawn left to right.
                if (lastPoint.X > point2D.X)
                {
                    throw new ArgumentException(String.Format("Current point has X:{0} that preceeds last point in ground level {1}", point2D.X, lastPoint.X),
                        "point2D");
                }
                else if (System.Math.Abs(lastPoint.X - point2D.X) < double.Epsilon)
                {
                    // A repeated X with the same Y is silently dropped. A different Y is rejected,
                    // so the ground line has one height per X.
                    if (System.Math.Abs(lastPoint.Y - point2D.Y) > double.Epsilon)
                        throw new ArgumentException(String.Format("Current point has the same X:{0} as previous point but different height: {1} instead of {2}", point2D.X, point2D.Y, lastPoint.Y),
                            "point2D");
                    else
                        return;
                }
            }
            m_points.Add(point2D);
        }

        /// <summary>
        /// Add a several points to points cluster
        /// </summary>
        /// <param name="points"></param>
        public void AddRange(IEnumerable<IPoint2D> points)
        {
            // Unlike Add, this appends with no ordering or duplicate checks. Callers must pass
            // points already sorted by X and following the last point.
            if (points != null)
            {
                foreach (IPoint2D p in points)
                    m_points.Add(p);
            }
        }

        /// <summary>
        /// Get all the points as viewport device points using given image area and domain.
        /// </summary>
        /// <param name="viewPortConverter"></param>
        /// <returns></returns>
        public IList<Point> GetViewPortPoints(IViewPortDeviceConverter viewPortConverter)
        {
            IList<Point> viewPortPoints =  new List<Point>();
            // The converter must not be null. Points keep their stored order, so the drawn
            // polyline follows X.
            for (int i = 0; i < Count; i++)
                viewPortPoints.Add(new Point(viewPortConverter.ConvertToDeviceX(m_points[i].X), 
                                             viewPortConverter.ConvertToDeviceY(m_points[i].Y)));
            return viewPortPoints;
        }

        /// <summary>
        /// Remove all the points
        /// </summary>
        public void Clear()
        {
            m_points.Clear();
        }

        #endregion IGroundLevelObject Members

        #region Overriden members

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override IDomain2D GetElementExtent()
        {
            IDomain2D elementExtent = null;
            // An empty point list gives a null extent rather than an empty domain.
            if (Count > 0)
            {
                // Create initial domain from 2 points
                elementExtent = new Domain2D(m_points[0], m_points[0]);
                // Add all others
                for (int i = 1; i < Count; i++)
                    elementExtent.UnionWith(m_points[i]);
            }
            return elementExtent;
        }

        #endregion Overriden members

        #region Implementation of IEnumerable<IPoint2D> and IEnumerable

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        IEnumerator<IPoint2D> IEnumerable<IPoint2D>.GetEnumerator()
        {
 	        return m_points.GetEnumerator();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
 	        return m_points.GetEnumerator();
        }

        #endregion Implementation of IEnumerable<IPoint2D> and IEnumerable
    }
}
