// Plain stand-in for ComponentOne C1Chart: the chart area with its axes and axis scroll bars.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    public class Area
    {
        internal Area(C1Chart chart)
        {
            AxisX = new Axis(chart);
            AxisY = new Axis(chart);
            AxisY2 = new Axis(chart);
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }

        /// <summary>Swaps the x and y directions (horizontal bars).</summary>
        public bool Inverted { get; set; }
    }

    /// <summary>
    /// An axis: automatic or fixed bounds (in chart units; dates as OLE automation dates), title and
    /// label format. Reading Min/Max of an automatic bound answers the bound computed from the data.
    /// </summary>
    public class Axis
    {
        private readonly C1Chart chart;
        private double min, max = 1;

        internal Axis(C1Chart chart)
        {
            this.chart = chart;
            ScrollBar = new AxisScrollBar();
        }

        public bool AutoMin { get; set; } = true;
        public bool AutoMax { get; set; } = true;

        public double Min
        {
            get { return AutoMin ? chart.ComputeBound(this, true, min) : min; }
            set { min = value; AutoMin = false; chart.Invalidate(); }
        }

        public double Max
        {
            get { return AutoMax ? chart.ComputeBound(this, false, max) : max; }
            set { max = value; AutoMax = false; chart.Invalidate(); }
        }

        /// <summary>Sets both bounds; DateTime values are taken as OLE automation dates.</summary>
        public void SetMinMax(object minValue, object maxValue)
        {
            Min = ChartDataArray.ToDouble(minValue);
            Max = ChartDataArray.ToDouble(maxValue);
        }

        public FormatEnum AnnoFormat { get; set; } = FormatEnum.NumericGeneral;
        public string Text { get; set; } = string.Empty;
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public bool Reversed { get; set; }
        public AxisScrollBar ScrollBar { get; }

        internal string FormatValue(double value)
        {
            switch (AnnoFormat)
            {
                case FormatEnum.DDMMMHHmm:
                    return SafeDate(value).ToString("dd MMM HH:mm");
                case FormatEnum.HHmm:
                case FormatEnum.TimeShort:
                    return SafeDate(value).ToString("HH:mm");
                case FormatEnum.MediumDateTime:
                case FormatEnum.DateTime:
                    return SafeDate(value).ToString("g");
                case FormatEnum.DateShort:
                    return SafeDate(value).ToShortDateString();
                default:
                    return value.ToString("0.###");
            }
        }

        private static DateTime SafeDate(double value)
        {
            if (value < -657434 || value > 2958465)
            {
                return DateTime.MinValue;
            }
            return DateTime.FromOADate(value);
        }
    }

    public class AxisScrollBar
    {
        public bool Visible { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public double Scale { get; set; } = 1.0;
        public ScrollBarAppearanceEnum Appearance { get; set; }
        public StringAlignment Alignment { get; set; }
        public ScaleMenuItems ScaleMenuItems { get; } = new ScaleMenuItems();
    }

    /// <summary>The zoom steps offered in the scroll bar's menu.</summary>
    public class ScaleMenuItems
    {
        private readonly List<KeyValuePair<double, string>> items = new List<KeyValuePair<double, string>>();

        public void Clear()
        {
            items.Clear();
        }

        public void Add(double scale, string text)
        {
            items.Add(new KeyValuePair<double, string>(scale, text));
        }

        public int Count => items.Count;
    }
}
