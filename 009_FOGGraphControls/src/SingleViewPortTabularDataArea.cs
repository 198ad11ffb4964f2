/*
 * Holds a set of 2D tabular data and crossing-section settings for a single-viewport graph area,
 * passes each down to child areas when assigned, and computes a bounding extent over every data
 * point. CalculateDataExtent seeds a tiny box from the first point, grows it by union with each
 * later point, and falls back to DefaultExtent when there are no points.
 */
using System.Windows.Forms;

using stdole;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.ArcMapUI;

using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls;
using FOG.GraphControls.CoordinatePrimitive;

namespace FOG.GraphControls
{
    internal abstract class SingleViewPortTabularDataArea: SingleViewPortGraphArea
    {
        #region Member Variables
        private IFOGSetOfTabData2D m_tabularDataSet;
        protected IFOGCrossingSectionSetting m_constructSettings;
        #endregion
        #region ITabularDataGraphArea properties
        public IFOGSetOfTabData2D TabularDataSet
        {
            get
            {
                return m_tabularDataSet;
            }
            set
            {
                m_tabularDataSet = value;
                // The resize flag is set before propagating, and each child runs this same setter,
                // so every child is flagged too.
                IsNeedResize = true;
                TransferTabularDataSetToChildren();
            }
        }

        public virtual void TransferTabularDataSetToChildren()
        {
            foreach (IGraphArea child in ChildAreas)
            {
                // Only children deriving from this class receive the data set; other child areas
                // keep theirs.
                if (child is SingleViewPortTabularDataArea)
                {
                    ((SingleViewPortTabularDataArea)child).TabularDataSet = this.TabularDataSet;
                }
            }
        }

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
        /// Empty here, so settings stay on this area unless a subclass overrides this.
        /// </summary>
        public virtual void TransferConstructSettingsToChildren()
        {
        }
        #endregion
        #region Utils
        protected virtual IDomain2D DefaultExtent
        {
            get
            {
                // With this null default, CalculateDataExtent returns null when no points exist.
                return null;
            }
        }

        protected IDomain2D CalculateDataExtent()
        {
            IDomain2D returnValue = null;
            if (m_tabularDataSet != null)
            {
                for (int curTabDataIndex = 0; curTabDataIndex < m_tabularDataSet.Count; curTabDataIndex++)
                {
                    IFOGTabData2D tabData = m_tabularDataSet.Get(curTabDataIndex);
                    for (int pointIndex = 0; pointIndex < tabData.Count; pointIndex++)
                    {
                        double[] point = tabData.Get(pointIndex);
                        // Only the first two coordinates are read; point (5, 10) seeds a box at
                        // (4.999, 9.999) sized 0.002 by 0.002, so a single point still yields a
                        // non-empty extent.
                        if (returnValue == null)
                            returnValue = new Domain2D(new Point2D(point[0] - 0.001, point[1] - 0.001), new Size2D(0.002, 0.002));
                        else
                            returnValue.UnionWith(point[0], point[1]);
                    }
                }
            }
            if (returnValue == null)
            {
                returnValue = DefaultExtent;
            }
            return returnValue;
        }
        #endregion
    }
}
