// Plain stand-in for ComponentOne C1Chart: data series, their value arrays and styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// The values of one coordinate of a series. Values are set directly (indexer, Add, CopyDataIn)
    /// or bound through DataField "Table.Column" to the chart's DataSource.
    /// </summary>
    public class ChartDataArray : IEnumerable
    {
        private readonly List<object> values = new List<object>();
        private string dataField;
        internal ChartDataSeries Series;

        public object this[int index]
        {
            get { Series?.Bind(); return index < values.Count ? values[index] : null; }
            set
            {
                while (values.Count <= index)
                {
                    values.Add(null);
                }
                values[index] = value;
                Series?.Changed();
            }
        }

        public int Length
        {
            get { Series?.Bind(); return values.Count; }
        }

        public Type DataType { get; set; }

        /// <summary>"TableName.ColumnName" of the chart's DataSource (a DataSet).</summary>
        public string DataField
        {
            get { return dataField; }
            set { dataField = value; Series?.Unbind(); }
        }

        public void Add(object value)
        {
            values.Add(value);
            Series?.Changed();
        }

        public void Clear()
        {
            values.Clear();
            Series?.Changed();
        }

        public void CopyDataIn(Array data)
        {
            values.Clear();
            foreach (object o in data)
            {
                values.Add(o);
            }
            Series?.Changed();
        }

        internal void SetLength(int length)
        {
            while (values.Count > length)
            {
                values.RemoveAt(values.Count - 1);
            }
            while (values.Count < length)
            {
                values.Add(null);
            }
        }

        internal void Load(IEnumerable<object> data)
        {
            values.Clear();
            values.AddRange(data);
        }

        internal int RawCount => values.Count;

        internal object RawAt(int index) => values[index];

        public IEnumerator GetEnumerator()
        {
            Series?.Bind();
            return values.GetEnumerator();
        }

        /// <summary>Chart units: numbers as they are, dates as OLE automation dates, other values NaN.</summary>
        public static double ToDouble(object value)
        {
            if (value == null || value is DBNull)
            {
                return double.NaN;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToOADate();
            }
            if (value is IConvertible && !(value is string))
            {
                try
                {
                    return Convert.ToDouble(value);
                }
                catch (Exception)
                {
                    return double.NaN;
                }
            }
            double d;
            return double.TryParse(value.ToString(), out d) ? d : double.NaN;
        }
    }

    /// <summary>Number of points of a series; setting it cuts or pads both value arrays.</summary>
    public class PointData
    {
        private readonly ChartDataSeries series;

        internal PointData(ChartDataSeries series)
        {
            this.series = series;
        }

        public int Length
        {
            get { return series.Length; }
            set { series.X.SetLength(value); series.Y.SetLength(value); series.Changed(); }
        }
    }

    public class LineStyle
    {
        public Color Color { get; set; } = Color.Empty;
        public int Thickness { get; set; } = 1;
        public LinePatternEnum Pattern { get; set; } = LinePatternEnum.Solid;
        public LineJoin LineJoin { get; set; }
        public float MiterLimit { get; set; } = 10f;
    }

    public class SymbolStyle
    {
        public SymbolShapeEnum Shape { get; set; } = SymbolShapeEnum.Box;
        public int Size { get; set; } = 5;
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataLabel
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
    }

    public class ChartDataSeries
    {
        private bool bound;

        internal ChartDataSeries(ChartGroup group)
        {
            Group = group;
            X = new ChartDataArray { Series = this };
            Y = new ChartDataArray { Series = this };
            PointData = new PointData(this);
        }

        public ChartGroup Group { get; }
        public ChartDataArray X { get; }
        public ChartDataArray Y { get; }
        public PointData PointData { get; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public SymbolStyle SymbolStyle { get; } = new SymbolStyle();
        public DataLabel DataLabel { get; } = new DataLabel();
        public string Label { get; set; } = string.Empty;

        /// <summary>Tooltip of the series' points; "{#YVAL}" stands for the y value.</summary>
        public string TooltipText { get; set; }

        /// <summary>Number the points instead of taking the x values; when false the x values (also texts) are used.</summary>
        public bool AutoEnumerate { get; set; }
        public bool LegendEntry { get; set; } = true;
        public object Tag { get; set; }

        public int Length
        {
            get { Bind(); return Math.Max(X.RawCount, Y.RawCount); }
        }

        internal void Changed()
        {
            Group?.Chart?.Invalidate();
        }

        internal void Unbind()
        {
            bound = false;
            Changed();
        }

        /// <summary>Loads bound values from the chart's DataSource once per binding.</summary>
        internal void Bind()
        {
            if (bound || Group?.Chart == null)
            {
                return;
            }
            bound = true;
            BindArray(X);
            BindArray(Y);
        }

        private void BindArray(ChartDataArray array)
        {
            if (string.IsNullOrEmpty(array.DataField))
            {
                return;
            }
            IEnumerable<object> data = Group.Chart.ReadField(array.DataField);
            if (data != null)
            {
                array.Load(data);
            }
        }

        internal void ResetBinding()
        {
            bound = false;
        }
    }

    public class ChartDataSeriesCollection : IEnumerable<ChartDataSeries>
    {
        private readonly List<ChartDataSeries> list = new List<ChartDataSeries>();
        private readonly ChartGroup group;

        internal ChartDataSeriesCollection(ChartGroup group)
        {
            this.group = group;
        }

        public ChartDataSeries this[int index] => list[index];

        public int Count => list.Count;

        public ChartDataSeries AddNewSeries()
        {
            var s = new ChartDataSeries(group);
            list.Add(s);
            group.Chart?.Invalidate();
            return s;
        }

        public void Clear()
        {
            list.Clear();
            group.Chart?.Invalidate();
        }

        public void Remove(ChartDataSeries series)
        {
            list.Remove(series);
            group.Chart?.Invalidate();
        }

        public IEnumerator<ChartDataSeries> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
