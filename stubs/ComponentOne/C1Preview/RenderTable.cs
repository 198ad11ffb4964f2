// Plain stand-in for ComponentOne C1Preview: a table of cells with rows, columns, row groups
// (header rows repeated by C1 on each page; drawn once here), grid lines and cell styles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace C1.C1Preview
{
    public class TableCell
    {
        private readonly RenderTable table;
        internal readonly int Row, Col;

        internal TableCell(RenderTable table, int row, int col)
        {
            this.table = table;
            Row = row;
            Col = col;
        }

        public Style Style { get; } = new Style();
        public int SpanCols { get; set; } = 1;
        /// <summary>
        /// SpanRows is stored but measuring and drawing honour only SpanCols, so a cell never
        /// covers the rows below it, unlike C1, which merges the spanned rows.
        /// </summary>
        public int SpanRows { get; set; } = 1;

        private RenderObject content;

        /// <summary>The object shown in the cell; setting Text makes it a text.</summary>
        public RenderObject RenderObject
        {
            get { return content; }
            set { content = value; if (value != null) value.Parent = table; }
        }

        public string Text
        {
            get { return (content as RenderText)?.Text ?? string.Empty; }
            set { RenderObject = new RenderText(value ?? string.Empty); }
        }
    }

    public class TableCells
    {
        private readonly RenderTable table;
        private readonly Dictionary<long, TableCell> cells = new Dictionary<long, TableCell>();

        internal TableCells(RenderTable table)
        {
            this.table = table;
        }

        public TableCell this[int row, int col]
        {
            get
            {
                long key = ((long)row << 32) | (uint)col;
                TableCell c;
                if (!cells.TryGetValue(key, out c))
                {
                    c = new TableCell(table, row, col);
                    cells[key] = c;
                    table.Grow(row + 1, col + 1);
                }
                return c;
            }
        }

        internal TableCell Find(int row, int col)
        {
            TableCell c;
            cells.TryGetValue(((long)row << 32) | (uint)col, out c);
            return c;
        }

        internal void ShiftRows(int from, int count)
        {
            var moved = cells.Values.Where(c => c.Row >= from).ToList();
            foreach (TableCell c in moved) cells.Remove(((long)c.Row << 32) | (uint)c.Col);
            foreach (TableCell c in moved)
            {
                var n = new TableCell(table, c.Row + count, c.Col) { RenderObject = c.RenderObject, SpanCols = c.SpanCols, SpanRows = c.SpanRows };
                CopyStyle(c.Style, n.Style);
                cells[((long)n.Row << 32) | (uint)n.Col] = n;
            }
        }

        private static void CopyStyle(Style a, Style b)
        {
            b.Font = a.Font; b.FontBold = a.FontBold; b.BackColor = a.BackColor; b.TextColor = a.TextColor;
            if (a.TextAlignHorzValue.HasValue) b.TextAlignHorz = a.TextAlignHorzValue.Value;
        }
    }

    public enum StretchColumnEnum { No, LastVectorOnPage, AllVectors }

    public class TableVector
    {
        public Style Style { get; } = new Style();
        public Style CellStyle { get; } = new Style();

        /// <summary>A column stretched to fill the width; the stand-in sizes automatic columns to the rest anyway.</summary>
        public StretchColumnEnum Stretch { get; set; }
        public Unit Width { get; set; } = Unit.Auto;
        public Unit Height { get; set; } = Unit.Auto;
        /// <summary>
        /// Visible is never read, so hidden rows and columns still take space and are drawn, unlike
        /// C1, which leaves them out.
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    public class TableVectorCollection
    {
        private readonly List<TableVector> list = new List<TableVector>();
        private readonly RenderTable table;
        private readonly bool rows;

        internal TableVectorCollection(RenderTable table, bool rows)
        {
            this.table = table;
            this.rows = rows;
        }

        public TableVector this[int index]
        {
            get
            {
                if (rows) table.Grow(index + 1, 0); else table.Grow(0, index + 1);
                return list[index];
            }
        }

        public int Count
        {
            get { return list.Count; }
            set { while (list.Count < value) list.Add(new TableVector()); while (list.Count > value) list.RemoveAt(list.Count - 1); }
        }

        internal void EnsureCount(int n)
        {
            while (list.Count < n) list.Add(new TableVector());
        }

        /// <summary>Inserts empty rows (or columns); the cells below move down.</summary>
        public void Insert(int index, int count)
        {
            // Only a row insert moves cells, and a moved cell keeps just the font, bold flag,
            // colours and alignment of its style; inserting columns leaves cells at their old
            // column indices, unlike C1, which shifts them right.
            for (int i = 0; i < count; i++) list.Insert(Math.Min(index, list.Count), new TableVector());
            if (rows) table.Cells.ShiftRows(index, count);
        }
    }

    public class TableVectorGroup
    {
        public Style Style { get; } = new Style();
        public TableHeaderEnum Header { get; set; }
        public TableFooterEnum Footer { get; set; }

        /// <summary>Rows that must stand before the group on the same page.</summary>
        public int MinVectorsBefore { get; set; }
        internal int Start, Count;
    }

    public class TableVectorGroupCollection
    {
        private readonly List<TableVectorGroup> groups = new List<TableVectorGroup>();

        public TableVectorGroup this[int start, int count]
        {
            get
            {
                TableVectorGroup g = groups.FirstOrDefault(x => x.Start == start && x.Count == count);
                if (g == null)
                {
                    g = new TableVectorGroup { Start = start, Count = count };
                    groups.Add(g);
                }
                return g;
            }
        }

        internal IEnumerable<TableVectorGroup> Of(int row) => groups.Where(g => row >= g.Start && row < g.Start + g.Count);
    }

    public class RenderTable : RenderObject
    {
        public RenderTable()
        {
            Cells = new TableCells(this);
            Rows = new TableVectorCollection(this, true);
            Cols = new TableVectorCollection(this, false);
        }

        public RenderTable(int rows, int cols) : this()
        {
            Grow(rows, cols);
        }

        public TableCells Cells { get; }
        public TableVectorCollection Rows { get; }
        public TableVectorCollection Cols { get; }
        public TableVectorGroupCollection RowGroups { get; } = new TableVectorGroupCollection();
        public TableVectorGroupCollection ColGroups { get; } = new TableVectorGroupCollection();
        public Style CellStyle { get; } = new Style();
        /// <summary>
        /// ColumnSizingMode is never read: automatic columns always share the width left after
        /// fixed columns equally, at least 2 mm each, unlike C1, whose automatic sizing follows the
        /// cell content.
        /// </summary>
        public TableSizingModeEnum ColumnSizingMode { get; set; }

        internal void Grow(int rows, int cols)
        {
            Rows.EnsureCount(rows);
            Cols.EnsureCount(cols);
        }

        private float[] ColumnWidths(float width)
        {
            int n = Cols.Count;
            var w = new float[n];
            float fixedSum = 0;
            int autos = 0;
            for (int i = 0; i < n; i++)
            {
                Unit u = Cols[i].Width;
                if (u.IsAuto || u.IsExpression) autos++; else { w[i] = (float)u.ToMm(); fixedSum += w[i]; }
            }
            float each = autos > 0 ? Math.Max(2, (width - fixedSum) / autos) : 0;
            for (int i = 0; i < n; i++) if (Cols[i].Width.IsAuto || Cols[i].Width.IsExpression) w[i] = each;
            return w;
        }

        private float Pad(bool vertical) => Outer(CellStyle.Padding, vertical);

        private float RowHeight(Graphics g, int r, float[] widths)
        {
            float h = Rows[r].Height.IsAuto ? 4 : (float)Rows[r].Height.ToMm();
            for (int c = 0; c < widths.Length; c++)
            {
                TableCell cell = Cells.Find(r, c);
                if (cell?.RenderObject == null) continue;
                float cw = widths.Skip(c).Take(Math.Max(1, cell.SpanCols)).Sum() - Pad(false);
                ApplyCellStyle(cell, r);
                h = Math.Max(h, cell.RenderObject.Measure(g, Math.Max(1, cw)) + Pad(true));
            }
            return h;
        }

        private void ApplyCellStyle(TableCell cell, int r)
        {
            Style s = cell.RenderObject.Style;
            foreach (TableVectorGroup grp in RowGroups.Of(r))
            {
                if (grp.Style.FontBold) s.FontBold = true;
                if (s.BackColor.IsEmpty && !grp.Style.BackColor.IsEmpty) s.BackColor = grp.Style.BackColor;
                if (s.TextColor.IsEmpty && !grp.Style.TextColor.IsEmpty) s.TextColor = grp.Style.TextColor;
            }
            if (cell.Style.FontBold) s.FontBold = true;
            if (cell.Style.Font != null) s.Font = cell.Style.Font;
            if (cell.Style.TextAlignHorzValue.HasValue) s.TextAlignHorz = cell.Style.TextAlignHorz;
            if (s.BackColor.IsEmpty && !cell.Style.BackColor.IsEmpty) s.BackColor = cell.Style.BackColor;
            if (s.TextColor.IsEmpty && !cell.Style.TextColor.IsEmpty) s.TextColor = cell.Style.TextColor;
        }

        protected override float MeasureContent(Graphics g, float width)
        {
            float[] widths = ColumnWidths(width);
            float h = 0;
            for (int r = 0; r < Rows.Count; r++) h += RowHeight(g, r, widths);
            return h;
        }

        protected override void DrawContent(Graphics g, RectangleF rect)
        {
            float[] widths = ColumnWidths(rect.Width);
            float y = rect.Y;
            for (int r = 0; r < Rows.Count; r++)
            {
                float h = RowHeight(g, r, widths);
                float x = rect.X;
                for (int c = 0; c < widths.Length; c++)
                {
                    TableCell cell = Cells.Find(r, c);
                    var cellRect = new RectangleF(x, y, widths[c], h);
                    if (cell?.RenderObject != null)
                    {
                        cellRect.Width = widths.Skip(c).Take(Math.Max(1, cell.SpanCols)).Sum();
                        cell.RenderObject.Draw(g, new RectangleF(cellRect.X + (float)CellStyle.Padding.Left.ToMm(), y + (float)CellStyle.Padding.Top.ToMm(),
                            cellRect.Width - Pad(false), h - Pad(true)));
                    }
                    if (c > 0) Line(g, Style.GridLines.Vert, x, y, x, y + h);
                    x += widths[c];
                }
                if (r > 0) Line(g, Style.GridLines.Horz, rect.X, y, rect.Right, y);
                Line(g, Rows[r].Style.GridLines.Top, rect.X, y, rect.Right, y);
                Line(g, Rows[r].Style.GridLines.Bottom, rect.X, y + h, rect.Right, y + h);
                y += h;
            }
        }
    }
}
