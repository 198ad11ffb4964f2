// Plain stand-in for ComponentOne C1TrueDBGrid: splits and their display columns (what is shown of
// the data columns, in which order and width).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace C1.Win.C1TrueDBGrid
{
    public class C1DisplayColumn
    {
        private readonly C1TrueDBGrid grid;
        private bool visible = true;
        private int width = 100;
        private bool locked;

        internal C1DisplayColumn(C1TrueDBGrid grid, C1DataColumn column)
        {
            this.grid = grid;
            DataColumn = column;
        }

        public C1DataColumn DataColumn { get; }

        public string Name => DataColumn.Caption;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; grid.RefreshView(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; grid.RefreshView(); }
        }

        public bool Locked
        {
            get { return locked; }
            set { locked = value; grid.RefreshView(); }
        }

        /// <summary>Raise FetchCellStyle for the cells of this column.</summary>
        public bool FetchStyle { get; set; }

        public bool AllowSizing { get; set; } = true;

        /// <summary>Sets the width to fit the caption and the values shown.</summary>
        public void AutoSize()
        {
            grid.AutoSizeColumn(this);
        }

        /// <summary>
        /// Of these styles, only Style.BackColor reaches the drawn grid in this stub, through
        /// RefreshView. HeadingStyle and FooterStyle are kept but never applied, whereas
        /// C1TrueDBGrid draws column headings and footers with them.
        /// </summary>
        public Style Style { get; } = new Style();
        public Style HeadingStyle { get; } = new Style();
        public Style FooterStyle { get; } = new Style();
    }

    public class C1DisplayColumnCollection : IEnumerable<C1DisplayColumn>
    {
        private readonly List<C1DisplayColumn> list = new List<C1DisplayColumn>();
        private readonly C1TrueDBGrid grid;

        internal C1DisplayColumnCollection(C1TrueDBGrid grid)
        {
            this.grid = grid;
        }

        public C1DisplayColumn this[int index] => list[index];

        /// <summary>The display column of the data field (or caption); null when there is none.</summary>
        public C1DisplayColumn this[string name] =>
            list.FirstOrDefault(c => string.Equals(c.DataColumn.DataField, name, StringComparison.OrdinalIgnoreCase))
            ?? list.FirstOrDefault(c => string.Equals(c.DataColumn.Caption, name, StringComparison.OrdinalIgnoreCase));

        public C1DisplayColumn this[C1DataColumn column] => list.FirstOrDefault(c => c.DataColumn == column);

        public int Count => list.Count;

        public int IndexOf(C1DisplayColumn column) => list.IndexOf(column);

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
            grid.RefreshView();
        }

        public void Insert(int index, C1DisplayColumn column)
        {
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), column);
            grid.RefreshView();
        }

        internal void Add(C1DisplayColumn column)
        {
            list.Add(column);
        }

        internal void Clear()
        {
            list.Clear();
        }

        public IEnumerator<C1DisplayColumn> GetEnumerator() => list.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rows of a split as shown.</summary>
    public class ViewRowCollection
    {
        private readonly C1TrueDBGrid grid;

        internal ViewRowCollection(C1TrueDBGrid grid)
        {
            this.grid = grid;
        }

        public int Count => grid.RowCount;
    }

    public class Split
    {
        internal Split(C1TrueDBGrid grid)
        {
            DisplayColumns = new C1DisplayColumnCollection(grid);
            Rows = new ViewRowCollection(grid);
        }

        public C1DisplayColumnCollection DisplayColumns { get; }
        public ViewRowCollection Rows { get; }
        public Style HeadingStyle { get; } = new Style();
        public bool RecordSelectors { get; set; } = true;
    }

    public class SplitCollection : IEnumerable<Split>
    {
        private readonly List<Split> list = new List<Split>();

        internal SplitCollection(C1TrueDBGrid grid)
        {
            // This stub always has exactly one split and offers no way to add another, unlike
            // C1TrueDBGrid, where a grid can be divided into several splits.
            list.Add(new Split(grid));
        }

        public Split this[int index] => list[index];

        public int Count => list.Count;

        public IEnumerator<Split> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
