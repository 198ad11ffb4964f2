/*
 * Shows a set of time series in one graph control. Setting TimeSeriesDataSet flattens the 2D
 * tables of every series into one table set, giving each table its series' description as caption
 * and its series' line setting, then hands the set to the graph and zooms to fit. Time moments the
 * user drags on the graph's time line are raised again through this control's own event. Reset
 * goes through the same setter with null.
 */
using System.Windows.Forms;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The time series viewer of a HystemExtran 7 project: the result series the time series
    /// viewer tool loads, each drawn in one chart with its description as caption.
    /// </summary>
    public sealed class He7TimeSeriesViewerControl : TSBaseViewerControl, ITimeSerieViewerControl
    {
        private readonly TSAdvancedGraphControl m_graphControl = new TSAdvancedGraphControl { Dock = DockStyle.Fill, AllowTimeLineDraging = true };

        public event TimeMomentModified OnTimeMomentModified;

        public He7TimeSeriesViewerControl()
        {
            Controls.Add(m_graphControl);
            // The graph's time moment is passed on only when someone has subscribed, since raising
            // an event with no handlers would throw.
            m_graphControl.OnTimeMomentModified += time =>
            {
                if (OnTimeMomentModified != null)
                {
                    OnTimeMomentModified(time);
                }
            };
        }

        protected override TSAdvancedGraphControl GraphViewerControl
        {
            get { return m_graphControl; }
        }

        public override IFOGTimeSeriesSet TimeSeriesDataSet
        {
            get { return m_timeSeriesDataSet; }
            set
            {
                // A null value is replaced by an empty set of the project, so the steps below
                // never see null; this is how Reset clears the chart.
                m_timeSeriesDataSet = value ?? new FOGHystemExtranTimeSeriesSet(Project);
                // Runs before the loop, which copies each series' LineSetting onto its tables.
                AssignLineSettingsToTimeSeries();
                // The tables of all series are collected into one fresh set made by the data set,
                // so a series with three tables adds three curves, all captioned alike.
                IFOGSetOfTabData2D tables = m_timeSeriesDataSet.GetEmptySetOfTabData2D();
                foreach (IFOGTimeSeries timeSeries in m_timeSeriesDataSet.GetItems())
                {
                    IFOGSetOfTabData2D seriesTables = timeSeries.SetOfTabData2D;
                    for (int i = 0; i < seriesTables.Count; i++)
                    {
                        IFOGTabData2D table = seriesTables.Get(i);
                        table.Caption = timeSeries.Description;
                        table.LineSetting = timeSeries.LineSetting;
                        tables.Add(table);
                    }
                }
                m_graphControl.TimeInfoConverter = GetInfoConverter(m_timeSeriesDataSet);
                m_graphControl.TimeSeriesTableSet = tables;
                m_graphControl.ZoomAll();
            }
        }

        public void Reset()
        {
            TimeSeriesDataSet = null;
        }
    }
}
