// Plain stand-in for ComponentOne C1Chart: a WinForms control drawing x/y lines, steps and bars of
// two chart groups (primary and secondary y axis), with data bound from a DataSet, hit testing and
// image export.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    public class C1Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette =
        {
            Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta
        };

        private object dataSource;
        private Rectangle plot;

        public C1Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            ChartArea = new Area(this);
            ChartGroups = new ChartGroups(this);
        }

        public ChartGroups ChartGroups { get; }
        public Area ChartArea { get; }
        public Title Header { get; } = new Title();
        public Title Footer { get; } = new Title();
        public Legend Legend { get; } = new Legend();
        public Interaction Interaction { get; } = new Interaction();
        public ChartToolTip ToolTip { get; } = new ChartToolTip();

        /// <summary>The designer's serialized layout; the stand-in keeps the text only.</summary>
        public string PropBag { get; set; }

        public bool PrintDialogUsage { get; set; }

        public event ShowTooltipEventHandler ShowTooltip;

        /// <summary>A DataSet (or DataTable) whose columns the series name as "Table.Column".</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                foreach (ChartGroup g in ChartGroups.ChartGroupsCollection)
                {
                    foreach (ChartDataSeries s in g.ChartData.SeriesList)
                    {
                        s.ResetBinding();
                    }
                }
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal IEnumerable<object> ReadField(string field)
        {
            int dot = field.LastIndexOf('.');
            string tableName = dot > 0 ? field.Substring(0, dot) : null;
            string column = dot > 0 ? field.Substring(dot + 1) : field;
            DataTable table = null;
            if (dataSource is DataSet)
            {
                DataSet ds = (DataSet)dataSource;
                if (tableName != null && ds.Tables.Contains(tableName))
                {
                    table = ds.Tables[tableName];
                }
                else if (tableName == null && ds.Tables.Count > 0)
                {
                    table = ds.Tables[0];
                }
            }
            else if (dataSource is DataTable)
            {
                table = (DataTable)dataSource;
            }
            if (table == null || !table.Columns.Contains(column))
            {
                return null;
            }
            var list = new List<object>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                list.Add(row[column]);
            }
            return list;
        }

        #region Scaling

        private IEnumerable<ChartGroup> GroupsOf(Axis axis)
        {
            if (axis == ChartArea.AxisX)
            {
                return ChartGroups.ChartGroupsCollection;
            }
            return new[] { axis == ChartArea.AxisY2 ? ChartGroups.Group1 : ChartGroups.Group0 };
        }

        internal double ComputeBound(Axis axis, bool min, double fallback)
        {
            double result = double.NaN;
            bool isX = axis == ChartArea.AxisX;
            foreach (ChartGroup g in GroupsOf(axis))
            {
                foreach (ChartDataSeries s in g.ChartData.SeriesList)
                {
                    for (int i = 0; i < s.Length; i++)
                    {
                        double d = isX ? XValue(s, i) : ChartDataArray.ToDouble(s.Y[i]);
                        if (double.IsNaN(d))
                        {
                            continue;
                        }
                        if (double.IsNaN(result) || (min ? d < result : d > result))
                        {
                            result = d;
                        }
                    }
                    if (!isX && g.ChartType == Chart2DTypeEnum.Bar && min && (double.IsNaN(result) || result > 0))
                    {
                        result = 0;
                    }
                }
            }
            if (double.IsNaN(result))
            {
                return min ? 0 : 1;
            }
            return result;
        }

        /// <summary>x in chart units; text values (bar names) count by their index.</summary>
        private static double XValue(ChartDataSeries s, int i)
        {
            object o = s.X[i];
            if (o is string)
            {
                return i;
            }
            return ChartDataArray.ToDouble(o);
        }

        private static void Range(Axis axis, out double lo, out double hi)
        {
            lo = axis.Min;
            hi = axis.Max;
            if (hi <= lo)
            {
                hi = lo + 1;
            }
        }

        private PointF ToScreen(ChartGroup g, double x, double y)
        {
            double x0, x1, y0, y1;
            Range(ChartArea.AxisX, out x0, out x1);
            Axis yAxis = g.Index == 1 ? ChartArea.AxisY2 : ChartArea.AxisY;
            Range(yAxis, out y0, out y1);
            double fx = (x - x0) / (x1 - x0);
            double fy = (y - y0) / (y1 - y0);
            if (ChartArea.AxisX.Reversed) fx = 1 - fx;
            if (yAxis.Reversed) fy = 1 - fy;
            if (ChartArea.Inverted)
            {
                return new PointF((float)(plot.Left + fy * plot.Width), (float)(plot.Top + fx * plot.Height));
            }
            return new PointF((float)(plot.Left + fx * plot.Width), (float)(plot.Bottom - fy * plot.Height));
        }

        internal bool ToData(ChartGroup g, int x, int y, ref double dataX, ref double dataY)
        {
            if (!plot.Contains(x, y) || plot.Width <= 0 || plot.Height <= 0)
            {
                return false;
            }
            double x0, x1, y0, y1;
            Range(ChartArea.AxisX, out x0, out x1);
            Axis yAxis = g.Index == 1 ? ChartArea.AxisY2 : ChartArea.AxisY;
            Range(yAxis, out y0, out y1);
            double fx = ChartArea.Inverted ? (double)(y - plot.Top) / plot.Height : (double)(x - plot.Left) / plot.Width;
            double fy = ChartArea.Inverted ? (double)(x - plot.Left) / plot.Width : (double)(plot.Bottom - y) / plot.Height;
            if (ChartArea.AxisX.Reversed) fx = 1 - fx;
            if (yAxis.Reversed) fy = 1 - fy;
            dataX = x0 + fx * (x1 - x0);
            dataY = y0 + fy * (y1 - y0);
            return true;
        }

        internal bool HitTest(ChartGroup g, int x, int y, CoordinateFocusEnum focus, ref int series, ref int point, ref int group)
        {
            double best = double.MaxValue;
            bool found = false;
            for (int si = 0; si < g.ChartData.SeriesList.Count; si++)
            {
                ChartDataSeries s = g.ChartData.SeriesList[si];
                for (int i = 0; i < s.Length; i++)
                {
                    double dx = XValue(s, i);
                    double dy = ChartDataArray.ToDouble(s.Y[i]);
                    if (double.IsNaN(dx) || double.IsNaN(dy))
                    {
                        continue;
                    }
                    PointF p = ToScreen(g, dx, dy);
                    double dist;
                    switch (focus)
                    {
                        case CoordinateFocusEnum.XCoord: dist = Math.Abs(p.X - x); break;
                        case CoordinateFocusEnum.YCoord: dist = Math.Abs(p.Y - y); break;
                        default: dist = Math.Sqrt((p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y)); break;
                    }
                    if (dist < best)
                    {
                        best = dist;
                        series = si;
                        point = i;
                        group = g.Index;
                        found = true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Header, footer and legend areas are not told apart here and fall under ChartArea, unlike
        /// C1Chart, which reports regions of their own for them.
        /// </summary>
        public ChartRegionEnum ChartRegionFromCoord(int x, int y)
        {
            if (plot.Contains(x, y))
            {
                return ChartRegionEnum.PlotArea;
            }
            if (x < plot.Left && y >= plot.Top && y <= plot.Bottom)
            {
                return ChartRegionEnum.AxisY;
            }
            if (x > plot.Right && y >= plot.Top && y <= plot.Bottom)
            {
                return ChartRegionEnum.AxisY2;
            }
            if (y > plot.Bottom && x >= plot.Left && x <= plot.Right)
            {
                return ChartRegionEnum.AxisX;
            }
            if (ClientRectangle.Contains(x, y))
            {
                return ChartRegionEnum.ChartArea;
            }
            return ChartRegionEnum.Nowhere;
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(BackColor);
            Font font = Font ?? SystemFonts.DefaultFont;
            int top = bounds.Top + 10;
            if (Header.Visible && !string.IsNullOrEmpty(Header.Text))
            {
                g.DrawString(Header.Text, font, Brushes.Black, bounds.Left + 10, top);
                top += font.Height + 4;
            }
            // Only the header is drawn; the footer and legend are never drawn in this stub, unlike
            // C1Chart, which lays out and draws both when they are visible.
            int right = bounds.Right - (string.IsNullOrEmpty(ChartArea.AxisY2.Text) ? 20 : 70);
            plot = Rectangle.FromLTRB(bounds.Left + 70, top + font.Height, right, bounds.Bottom - 2 * font.Height - 10);
            if (plot.Width <= 10 || plot.Height <= 10)
            {
                return;
            }
            g.DrawRectangle(Pens.Gray, plot);
            DrawAxisLabels(g, font);
            int colour = 0;
            foreach (ChartGroup group in ChartGroups.ChartGroupsCollection)
            {
                for (int si = 0; si < group.ChartData.SeriesList.Count; si++)
                {
                    ChartDataSeries s = group.ChartData.SeriesList[si];
                    Color c = s.LineStyle.Color.IsEmpty ? Palette[colour % Palette.Length] : s.LineStyle.Color;
                    colour++;
                    DrawSeries(g, group, s, c);
                }
            }
        }

        private void DrawAxisLabels(Graphics g, Font font)
        {
            double x0, x1, y0, y1;
            Range(ChartArea.AxisX, out x0, out x1);
            Range(ChartArea.AxisY, out y0, out y1);
            // Only the minimum and maximum of each axis are labelled here, with no ticks or grid
            // lines, unlike C1Chart, which labels the axis at regular intervals.
            g.DrawString(ChartArea.AxisX.FormatValue(x0), font, Brushes.Black, plot.Left, plot.Bottom + 2);
            string xMax = ChartArea.AxisX.FormatValue(x1);
            g.DrawString(xMax, font, Brushes.Black, plot.Right - g.MeasureString(xMax, font).Width, plot.Bottom + 2);
            g.DrawString(ChartArea.AxisX.Text ?? string.Empty, font, Brushes.Black, plot.Left + plot.Width / 3, plot.Bottom + font.Height + 2);
            g.DrawString(ChartArea.AxisY.FormatValue(y1), font, Brushes.Black, 2, plot.Top);
            g.DrawString(ChartArea.AxisY.FormatValue(y0), font, Brushes.Black, 2, plot.Bottom - font.Height);
            g.DrawString(ChartArea.AxisY.Text ?? string.Empty, font, Brushes.Black, 2, plot.Top - font.Height);
            if (!string.IsNullOrEmpty(ChartArea.AxisY2.Text))
            {
                double z0, z1;
                Range(ChartArea.AxisY2, out z0, out z1);
                g.DrawString(ChartArea.AxisY2.FormatValue(z1), font, Brushes.Black, plot.Right + 2, plot.Top);
                g.DrawString(ChartArea.AxisY2.FormatValue(z0), font, Brushes.Black, plot.Right + 2, plot.Bottom - font.Height);
                g.DrawString(ChartArea.AxisY2.Text, font, Brushes.Black, plot.Right + 2, plot.Top - font.Height);
            }
        }

        private void DrawSeries(Graphics g, ChartGroup group, ChartDataSeries s, Color color)
        {
            var points = new List<PointF>();
            var values = new List<double[]>();
            for (int i = 0; i < s.Length; i++)
            {
                double x = XValue(s, i);
                double y = ChartDataArray.ToDouble(s.Y[i]);
                if (double.IsNaN(x) || double.IsNaN(y))
                {
                    continue;
                }
                values.Add(new[] { x, y });
                points.Add(ToScreen(group, x, y));
            }
            if (points.Count == 0)
            {
                return;
            }
            Region clip = g.Clip;
            g.SetClip(plot);
            using (var pen = new Pen(color, Math.Max(1, s.LineStyle.Thickness)))
            {
                switch (s.LineStyle.Pattern)
                {
                    case LinePatternEnum.Dash: pen.DashStyle = DashStyle.Dash; break;
                    case LinePatternEnum.Dot: pen.DashStyle = DashStyle.Dot; break;
                    case LinePatternEnum.DashDot: pen.DashStyle = DashStyle.DashDot; break;
                    case LinePatternEnum.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
                }
                if (group.ChartType == Chart2DTypeEnum.Bar)
                {
                    using (var brush = new SolidBrush(color))
                    {
                        for (int i = 0; i < values.Count; i++)
                        {
                            PointF top = points[i];
                            PointF bottom = ToScreen(group, values[i][0], 0);
                            // Bars of several series at the same x overlap at the same spot in
                            // this stub, whereas C1Chart sets them side by side in a cluster.
                            float half = ChartArea.Inverted ? Math.Max(2, plot.Height / (2f * (values.Count + 1))) : Math.Max(2, plot.Width / (2f * (values.Count + 1)));
                            RectangleF r = ChartArea.Inverted
                                ? RectangleF.FromLTRB(Math.Min(top.X, bottom.X), top.Y - half, Math.Max(top.X, bottom.X), top.Y + half)
                                : RectangleF.FromLTRB(top.X - half, Math.Min(top.Y, bottom.Y), top.X + half, Math.Max(top.Y, bottom.Y));
                            g.FillRectangle(brush, r);
                        }
                    }
                }
                else if (points.Count > 1)
                {
                    if (group.ChartType == Chart2DTypeEnum.Step)
                    {
                        var steps = new List<PointF>();
                        for (int i = 0; i < points.Count; i++)
                        {
                            if (i > 0)
                            {
                                steps.Add(new PointF(points[i].X, points[i - 1].Y));
                            }
                            steps.Add(points[i]);
                        }
                        g.DrawLines(pen, steps.ToArray());
                    }
                    else
                    {
                        // Every chart type other than Bar and Step is drawn as a plain polyline
                        // here, unlike C1Chart, which draws pie, area and other types in their own
                        // form.
                        g.DrawLines(pen, points.ToArray());
                    }
                }
                if (s.SymbolStyle.Shape != SymbolShapeEnum.None && s.SymbolStyle.Size > 0)
                {
                    int size = s.SymbolStyle.Size;
                    foreach (PointF p in points)
                    {
                        // Every symbol shape is drawn as an unfilled square outline in the series
                        // line pen here, unlike C1Chart, which draws the shape that the
                        // SymbolStyle names.
                        g.DrawRectangle(pen, p.X - size / 2f, p.Y - size / 2f, size, size);
                    }
                }
            }
            g.Clip = clip;
        }

        #endregion

        #region Images and tooltips

        /// <summary>
        /// The format argument is ignored and a Bitmap is always returned, unlike C1Chart, which
        /// renders the image in the requested format.
        /// </summary>
        public Image GetImage(ImageFormat format)
        {
            int w = Math.Max(Width, 100);
            int h = Math.Max(Height, 100);
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Draw(g, new Rectangle(0, 0, w, h));
            }
            return bmp;
        }

        /// <summary>The chart drawn at the given size.</summary>
        public Image GetImage(ImageFormat format, Size size)
        {
            var bmp = new Bitmap(Math.Max(size.Width, 100), Math.Max(size.Height, 100));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            return bmp;
        }

        public void SaveImage(string fileName, ImageFormat format)
        {
            using (Image image = GetImage(format))
            {
                // GDI+ has no metafile encoder; a metafile request is written as PNG data.
                image.Save(fileName, format == ImageFormat.Wmf || format == ImageFormat.Emf ? ImageFormat.Png : format);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (ChartGroup g in ChartGroups.ChartGroupsCollection)
            {
                int s = -1, p = -1, gi = -1;
                g.ChartData.HighLight.SeriesIndex = g.CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.XandYCoord, ref s, ref p, ref gi) ? s : -1;
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (!ToolTip.Enabled || ShowTooltip == null)
            {
                return;
            }
            Point p = PointToClient(Cursor.Position);
            foreach (ChartGroup g in ChartGroups.ChartGroupsCollection)
            {
                int s = -1, pt = -1, gi = -1;
                if (g.CoordToDataIndex(p.X, p.Y, CoordinateFocusEnum.XandYCoord, ref s, ref pt, ref gi))
                {
                    var args = new ShowTooltipEventArgs();
                    // The ShowTooltipEventArgs are dropped after the handler runs, so any tooltip
                    // text the handler sets is never shown, unlike C1Chart, which displays that
                    // text.
                    ShowTooltip(g.ChartData.SeriesList[s], args);
                    return;
                }
            }
        }

        #endregion
    }
}
