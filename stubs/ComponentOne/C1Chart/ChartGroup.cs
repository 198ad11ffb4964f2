// Plain stand-in for ComponentOne C1Chart: the two chart groups (primary and secondary y axis) and
// their data with the highlighted series.
using System;
using System.Collections.Generic;

namespace C1.Win.C1Chart
{
    public class ChartGroups
    {
        private readonly List<ChartGroup> groups;

        internal ChartGroups(C1Chart chart)
        {
            groups = new List<ChartGroup> { new ChartGroup(chart, 0), new ChartGroup(chart, 1) };
        }

        public ChartGroup this[int index] => groups[index];

        public int Count => groups.Count;

        public ChartGroup Group0 => groups[0];

        public ChartGroup Group1 => groups[1];

        public IEnumerable<ChartGroup> ChartGroupsCollection => groups;
    }

    public class BarProperties
    {
        public int ClusterWidth { get; set; } = 50;
    }

    public class HighLight
    {
        public HighlightActivationEnum Activation { get; set; }
        public PlotElementEnum PlotElement { get; set; }

        /// <summary>Index of the highlighted (last clicked) series, -1 for none.</summary>
        public int SeriesIndex { get; set; } = -1;
    }

    public class ChartData
    {
        private readonly ChartGroup group;

        internal ChartData(ChartGroup group)
        {
            this.group = group;
            SeriesList = new ChartDataSeriesCollection(group);
        }

        public ChartDataSeriesCollection SeriesList { get; }
        public HighLight HighLight { get; } = new HighLight();

        public ChartDataSeries this[int index] => SeriesList[index];

        public double MinX => Bound(true, true);
        public double MaxX => Bound(true, false);
        public double MinY => Bound(false, true);
        public double MaxY => Bound(false, false);

        private double Bound(bool x, bool min)
        {
            double result = double.NaN;
            foreach (ChartDataSeries s in SeriesList)
            {
                ChartDataArray a = x ? s.X : s.Y;
                for (int i = 0; i < a.Length; i++)
                {
                    double d = ChartDataArray.ToDouble(a[i]);
                    if (double.IsNaN(d))
                    {
                        continue;
                    }
                    if (double.IsNaN(result) || (min ? d < result : d > result))
                    {
                        result = d;
                    }
                }
            }
            return double.IsNaN(result) ? 0 : result;
        }
    }

    public class ChartGroup
    {
        internal ChartGroup(C1Chart chart, int index)
        {
            Chart = chart;
            Index = index;
            ChartData = new ChartData(this);
        }

        internal C1Chart Chart { get; }
        internal int Index { get; }

        public ChartData ChartData { get; }
        public Chart2DTypeEnum ChartType { get; set; } = Chart2DTypeEnum.XYPlot;
        public bool Stacked { get; set; }
        public bool Use3D { get; set; }
        public BarProperties Bar { get; } = new BarProperties();

        /// <summary>Finds the data point nearest to the control coordinate.</summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum focus, ref int series, ref int point, ref int group)
        {
            return Chart.HitTest(this, x, y, focus, ref series, ref point, ref group);
        }

        /// <summary>Converts a control coordinate into data units of this group's axes.</summary>
        public bool CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
        {
            return Chart.ToData(this, x, y, ref dataX, ref dataY);
        }
    }
}
