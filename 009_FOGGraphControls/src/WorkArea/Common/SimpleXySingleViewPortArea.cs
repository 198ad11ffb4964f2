/*
 * Holds the object whose point sets are drawn and the settings used to draw them, and computes the
 * physical box that covers the data. Assigning ObjectToVisualize marks the area for resizing and
 * passes the same object to child areas of this type, whose setters pass it on in turn.
 * CalculateDataExtent joins one padded box per point set and falls back to DefaultExtent when
 * there is no data.
 */
using System.Collections.Generic;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Interfaces;

namespace FOG.GraphControls.WorkArea.Common
{
    internal class SimpleXySingleViewPortArea : SingleViewPortGraphArea, ICrossSectionAreaAdvanced
    {
        #region Visualizable object
        protected IFOGCrossingSectionSetting m_constructSettings;

        private IFogVisualizableSpecialObject m_visualizableObject;

        public IFogVisualizableSpecialObject ObjectToVisualize
        {
            get
            {
                return m_visualizableObject;
            }
            set
            {
                // Stored before the children are updated, since the transfer reads it back through
                // this property.
                m_visualizableObject = value;
                IsNeedResize = true;
                TransferVisualizableObjectToChildren();
            }
        }

        protected IFogSpecialObjectTableLayout Format
        {
            get
            {
                if (ObjectToVisualize == null)
                {
                    return null;
                }
                return ObjectToVisualize.DataFormat;
            }
        }

        public virtual void TransferVisualizableObjectToChildren()
        {
            foreach (IGraphArea child in ChildAreas)
            {
                // Other child kinds are left untouched; the assignment runs the child's own
                // setter, so the object keeps moving down through nested areas of this type.
                if (child is SimpleXySingleViewPortArea)
                {
                    ((SimpleXySingleViewPortArea)child).ObjectToVisualize = ObjectToVisualize;
                }
            }
        }

        public IEnumerable<IVisualizablePoints> PointsToVisualize
        {
            get
            {
                if (ObjectToVisualize == null)
                {
                    return null;
                }
                return ObjectToVisualize.VisualRepresentation;
            }
        }
        #endregion
        #region Constructed settings

        public IFOGCrossingSectionSetting ConstructSettings
        {
            get
            {
                return m_constructSettings;
            }
            set
            {
                m_constructSettings = value;
                TransferConstructSettingsToChildren();
            }
        }

        /// <summary>
        /// An empty hook: assigning ConstructSettings reaches children only if a subclass overrides
        /// this.
        /// </summary>
        public virtual void TransferConstructSettingsToChildren()
        {
            //do nothing
        }
        #endregion
       
        protected IDomain2D CalculateDataExtent()
        {
            IDomain2D result = null;
            var pointsToVisualize = PointsToVisualize;
            // No visualized object yields the default box, the same result as when every set is
            // null or empty.
            if (pointsToVisualize == null)
                return DefaultExtent;
            foreach (IVisualizablePoints points in pointsToVisualize)
            {
                var visualPoint = CalculateDataExtent(points);
                if (visualPoint != null)
                {
                    if (result == null)
                    {
                        // The first box is a new Domain2D built by the per-set overload, so
                        // widening it in place alters no point data.
                        result = visualPoint;
                    }
                    else
                    {
                        result.UnionWith(visualPoint);
                    }
                }
            }
            if (result == null)
            {
                result = DefaultExtent;
            }
            return result;
        }

        protected IDomain2D CalculateDataExtent(IVisualizablePoints pointsToVisualize)
        {
            IDomain2D result = null;
            if (pointsToVisualize == null || pointsToVisualize.ShapePointCount == 0)
            {
                return null;
            }
            foreach (IPoint2D point in pointsToVisualize)
            {
                if (result == null)
                {
                    // Each point is padded by 0.001 on every side, so even a lone point gives a
                    // box of nonzero size; a point at (3, 4) starts the box at (2.999, 3.999) with
                    // size 0.002 by 0.002.
                    result = new Domain2D(new Point2D(point.X - 0.001, point.Y - 0.001),
                         new Size2D(0.002, 0.002));
                }
                else
                {
                    result.UnionWith(point.X - 0.001, point.Y - 0.001,
                        point.X + 0.001, point.Y + 0.001);
                }

            }
            return result;
        }

        protected virtual IDomain2D DefaultExtent
        {
            get
            {
                // A new instance on every call, so a caller that widens or zooms the result does
                // not change later defaults.
                return new Domain2D(-50, -50, 100, 100);
            }
        }

    }
}
