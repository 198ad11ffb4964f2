/*
 * List of 2D points that also serves as IVisualizablePoints. ShapePointCount is simply the list's
 * Count.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularData
{
    /// <summary>
    /// Набор визуализируемых точек
    /// </summary>
    public class FogVisualizablePoints : List<IPoint2D>, IVisualizablePoints
    {
        #region IVisualizablePoints members

        public int ShapePointCount
        {
            get { return Count; }
        }

        #endregion
    }
}
