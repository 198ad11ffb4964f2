/*
 * Holds a set of time series and a construct setting for a graph area with one viewport per unit.
 * Whenever either is assigned, it is pushed into any child area of the same kind, whose setter
 * repeats the push, so a whole subtree stays in step. Assigning data also flags the area for
 * resize. CalculateDataExtent walks every point of every series and builds one bounding domain per
 * unit, which callers use to zoom each unit's viewport.
 */
using System.Collections.Generic;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    internal class MultiViewPortTimeSeriesArea : MultiViewPortGraphArea
    {
        private IFOGCrossingSectionSetting m_constructSettings;
        private IFOGSetOfTabData2D m_timeSeriesSet;
        //the list that contains all information of a number of time series.

        public virtual IFOGSetOfTabData2D TabularDataSet
        {
            get { return m_timeSeriesSet; }
            set
            {
                // The field is stored before the push because TransferTimeSeriesToChildren reads
                // it back through the property.
                m_timeSeriesSet = value;
                IsNeedResize = true;
                TransferTimeSeriesToChildren();
            }
        }

        public virtual void TransferTimeSeriesToChildren()
        {
            foreach (IGraphArea graphArea in ChildAreas)
            {
                if (graphArea is MultiViewPortTimeSeriesArea)
                    (graphArea as MultiViewPortTimeSeriesArea).TabularDataSet = TabularDataSet;
            }
        }

        public IDictionary<string, IDomain2D> CalculateDataExtent()
        {
            IDictionary<string, IDomain2D> dic = new Dictionary<string, IDomain2D>();
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D curveData = TabularDataSet.Get(i);
                    string unit = curveData.Unit;
                    for (int j = 0; j < curveData.Count; j++)
                    {
                        double[] ds = curveData.Get(j);
                        if (!dic.ContainsKey(unit))
                        {
                            // The first point of a unit seeds a 0.002 by 0.002 box around it, so a
                            // single point still has a non-zero extent; e.g. (10, 5) gives origin
                            // (9.999, 4.999). Later points widen it through UnionWith.
                            dic.Add(unit,
                                new Domain2D(new Point2D(ds[0] - 0.001, ds[1] - 0.001), new Size2D(0.002, 0.002)));
                        }
                        else dic[unit].UnionWith(ds[0], ds[1]);
                    }
                }
            }
            // With no data, or only empty series, callers still get one domain: 0 to 3600 on x and
            // 0 to 1 on y.
            if (dic.Count == 0)
                dic.Add(string.Empty, new Domain2D(0, 0, 3600, 1));

            return dic;
        }

        public IFOGCrossingSectionSetting ConstructSettings
        {
            get { return m_constructSettings; }
            set
            {
                m_constructSettings = value;
                TransferConstructSettingsToChildren();
            }
        }

        public virtual void TransferConstructSettingsToChildren()
        {
            foreach (IGraphArea graphArea in ChildAreas)
            {
                if (graphArea is MultiViewPortTimeSeriesArea)
                    (graphArea as MultiViewPortTimeSeriesArea).ConstructSettings = ConstructSettings;
            }
        }
    }
}
