// Plain stand-in for ComponentOne C1TrueDBGrid: a data-bound grid on a WinForms DataGridView with
// the C1 object model (data columns, a split of display columns, value items, cell and row style
// events, selected rows and columns, column filters, layout files).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace C1.Win.C1TrueDBGrid
{
    public enum PointAtEnum { NotInGrid, AtCaption, AtSplitHeader, AtSplitSizeBox, AtRowSelect, AtRowSize, AtColumnHeader, AtColumnFooter, AtColumnSize, AtDataArea, AtGroupArea, AtGroupHeader, AtFilterBar }

    public class PrintInfo
    {
        public PageSettings PageSettings { get; set; }
    }

    public class PreviewInfo
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public double ZoomFactor { get; set; } = 100;
    }

    public class SelectedRowCollection : IEnumerable<int>
    {
        private readonly C1TrueDBGrid grid;

        internal SelectedRowCollection(C1TrueDBGrid grid)
        {
            this.grid = grid;
        }

        private IEnumerable<int> Rows => grid.View.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i);

        public int Count => grid.View.SelectedRows.Count;

        public int this[int index] => Rows.ElementAt(index);

        public void Add(int row)
        {
            if (row >= 0 && row < grid.View.Rows.Count) grid.View.Rows[row].Selected = true;
        }

        public void Clear()
        {
            grid.View.ClearSelection();
        }

        public IEnumerator<int> GetEnumerator() => Rows.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SelectedColumnCollection : IEnumerable<C1DataColumn>
    {
        private readonly List<C1DataColumn> list = new List<C1DataColumn>();

        public int Count => list.Count;

        public void Add(C1DataColumn column)
        {
            if (!list.Contains(column)) list.Add(column);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator<C1DataColumn> GetEnumerator() => list.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class C1TrueDBGrid : UserControl, ISupportInitialize
    {
        private object dataSource;
        private string dataMember = string.Empty;
        private DataViewEnum dataView = DataViewEnum.Normal;
        private bool refreshing;

        public C1TrueDBGrid()
        {
            View = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.RowHeaderSelect,
                ReadOnly = false
            };
            View.CellFormatting += View_CellFormatting;
            View.ColumnWidthChanged += View_ColumnWidthChanged;
            View.UserDeletingRow += View_UserDeletingRow;
            View.DataError += View_DataError;
            View.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            View.MouseDown += (s, e) => OnMouseDown(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.CellEndEdit += (s, e) => AfterColEdit?.Invoke(this, new ColEventArgs(e.ColumnIndex, ColumnOfView(e.ColumnIndex)));
            View.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) AfterColUpdate?.Invoke(this, new ColEventArgs(e.ColumnIndex, ColumnOfView(e.ColumnIndex))); };
            View.SelectionChanged += (s, e) => SelChange?.Invoke(this, EventArgs.Empty);
            View.CurrentCellChanged += (s, e) => RowColChange?.Invoke(this, EventArgs.Empty);
            Controls.Add(View);
            Columns = new C1DataColumnCollection(this);
            Splits = new SplitCollection(this);
        }

        internal DataGridView View { get; }

        public C1DataColumnCollection Columns { get; }
        public SplitCollection Splits { get; }
        public SelectedColumnCollection SelectedCols { get; } = new SelectedColumnCollection();
        private SelectedRowCollection selectedRows;
        public SelectedRowCollection SelectedRows => selectedRows ?? (selectedRows = new SelectedRowCollection(this));
        public List<C1DataColumn> GroupedColumns { get; } = new List<C1DataColumn>();
        public List<Image> Images { get; } = new List<Image>();

        public Style EvenRowStyle { get; } = new Style();
        public Style OddRowStyle { get; } = new Style();
        public Style FooterStyle { get; } = new Style();

        public PrintInfo PrintInfo { get; } = new PrintInfo();
        public PreviewInfo PreviewInfo { get; } = new PreviewInfo();

        /// <summary>The designer's serialized layout; the stand-in keeps the text only.</summary>
        public string PropBag { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public event FetchRowStyleEventHandler FetchRowStyle;
        public event FetchCellStyleEventHandler FetchCellStyle;
        public event ColResizeEventHandler ColResize;
        public event CancelEventHandler BeforeDelete;
        public event ErrorEventHandler Error;
        public event ColEventHandler AfterColEdit;
        public event ColEventHandler AfterColUpdate;
        public event EventHandler SelChange;
        public event EventHandler RowColChange;
        public event ColEventHandler HeadClick;

        #region Settings

        public bool AllowFilter { get; set; } = true;
        /// <summary>
        /// FilterBar is only stored in this stub; no filter row is drawn, unlike C1TrueDBGrid,
        /// which shows an editable filter bar under the headings when it is set.
        /// </summary>
        public bool FilterBar { get; set; }
        public bool FilterActive { get; set; }

        public bool AllowSort
        {
            get { return View.Columns.Cast<DataGridViewColumn>().All(c => c.SortMode != DataGridViewColumnSortMode.NotSortable); }
            set { foreach (DataGridViewColumn c in View.Columns) c.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; sortable = value; }
        }

        private bool sortable = true;

        public bool AllowDelete
        {
            get { return View.AllowUserToDeleteRows; }
            set { View.AllowUserToDeleteRows = value; }
        }

        public bool AllowAddNew
        {
            get { return View.AllowUserToAddRows; }
            set { View.AllowUserToAddRows = value; }
        }

        public bool AlternatingRows { get; set; }

        /// <summary>Raise FetchRowStyle for every row.</summary>
        public bool FetchRowStyles { get; set; }

        public bool ExtendRightColumn { get; set; }

        /// <summary>
        /// ColumnFooters is only stored in this stub; no footer row is drawn, unlike C1TrueDBGrid,
        /// which shows a footer under each column when it is set.
        /// </summary>
        public bool ColumnFooters { get; set; }

        /// <summary>Normal rows, a form of one record, grouped or hierarchical rows; the stand-in draws them all as rows.</summary>
        public DataViewEnum DataView
        {
            get { return dataView; }
            set { dataView = value; RefreshView(); }
        }

        #endregion

        #region Binding

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? string.Empty; Bind(); }
        }

        public void SetDataBinding(object source, string member, bool holdFields)
        {
            dataSource = source;
            dataMember = member ?? string.Empty;
            Bind();
        }

        /// <summary>Reads the data again; with holdFields false the columns are built anew from the source.</summary>
        public void Rebind(bool holdFields)
        {
            if (!holdFields)
            {
                Columns.Clear();
                Splits[0].DisplayColumns.Clear();
            }
            Bind();
        }

        public void Rebind()
        {
            Rebind(true);
        }

        private CurrencyManager Manager
        {
            get
            {
                if (dataSource == null) return null;
                return BindingContext?[dataSource, dataMember] as CurrencyManager;
            }
        }

        private void Bind()
        {
            PropertyDescriptorCollection props = null;
            if (dataSource != null)
            {
                if (BindingContext == null) BindingContext = new BindingContext();
                CurrencyManager cm = Manager;
                props = cm?.GetItemProperties();
            }
            if (props != null)
            {
                foreach (PropertyDescriptor p in props)
                {
                    if (Columns[p.Name] == null)
                    {
                        var col = new C1DataColumn { DataField = p.Name, Caption = p.DisplayName ?? p.Name, DataType = p.PropertyType };
                        Columns.AddSilently(col);
                        Splits[0].DisplayColumns.Add(new C1DisplayColumn(this, col));
                    }
                }
            }
            RefreshView();
            View.DataSource = dataSource;
            View.DataMember = dataMember;
            ApplyFilter();
        }

        internal void ColumnAdded(C1DataColumn column)
        {
            Splits[0].DisplayColumns.Add(new C1DisplayColumn(this, column));
            RefreshView();
        }

        /// <summary>Builds the shown columns from the display columns.</summary>
        internal void RefreshView()
        {
            if (refreshing) return;
            refreshing = true;
            View.Columns.Clear();
            foreach (C1DisplayColumn d in Splits[0].DisplayColumns)
            {
                var c = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = d.DataColumn.DataField,
                    HeaderText = d.DataColumn.Caption,
                    Name = d.DataColumn.DataField,
                    Visible = d.Visible,
                    Width = Math.Max(5, d.Width),
                    ReadOnly = d.Locked,
                    SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable,
                    Tag = d
                };
                if (!string.IsNullOrEmpty(d.DataColumn.NumberFormat)) c.DefaultCellStyle.Format = d.DataColumn.NumberFormat;
                if (!d.Style.BackColor.IsEmpty) c.DefaultCellStyle.BackColor = d.Style.BackColor;
                View.Columns.Add(c);
            }
            if (ExtendRightColumn && View.Columns.Count > 0)
            {
                View.Columns[View.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            View.RowHeadersVisible = Splits[0].RecordSelectors;
            refreshing = false;
            View.Invalidate();
        }

        /// <summary>Applies the columns' filter texts as a row filter when the source is a data table or view.</summary>
        internal void ApplyFilter()
        {
            if (!AllowFilter) return;
            DataView dv = (dataSource as DataTable)?.DefaultView ?? dataSource as DataView;
            if (dv == null) return;
            var parts = new List<string>();
            foreach (C1DataColumn c in Columns)
            {
                if (string.IsNullOrEmpty(c.FilterText)) continue;
                string text = c.FilterText.Replace("'", "''");
                parts.Add(c.DataType == typeof(string)
                    ? string.Format("[{0}] LIKE '{1}*'", c.DataField, text)
                    : string.Format("Convert([{0}], 'System.String') LIKE '{1}*'", c.DataField, text));
            }
            try
            {
                dv.RowFilter = string.Join(" AND ", parts);
                FilterActive = parts.Count > 0;
            }
            catch (Exception e)
            {
                Error?.Invoke(this, new ErrorEventArgs(e));
            }
        }

        #endregion

        #region Rows and cells

        internal int RowCount => View.Rows.Count - (View.AllowUserToAddRows ? 1 : 0);

        internal void AutoSizeColumn(C1DisplayColumn column)
        {
            foreach (DataGridViewColumn c in View.Columns)
            {
                if (c.Tag == column)
                {
                    int width = c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                    column.Width = Math.Max(20, width);
                    return;
                }
            }
        }

        private C1DataColumn ColumnOfView(int viewIndex)
        {
            if (viewIndex < 0 || viewIndex >= View.Columns.Count) return null;
            return (View.Columns[viewIndex].Tag as C1DisplayColumn)?.DataColumn;
        }

        internal object GetCellValue(int row, C1DataColumn column)
        {
            if (row < 0 || row >= View.Rows.Count) return null;
            object item = View.Rows[row].DataBoundItem;
            if (item == null) return null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(item)[column.DataField];
            return p?.GetValue(item);
        }

        /// <summary>The data row object (e.g. a DataRowView) shown in the row.</summary>
        public object this[int row]
        {
            get { return row >= 0 && row < View.Rows.Count ? View.Rows[row].DataBoundItem : null; }
        }

        /// <summary>The value shown in the cell of the row and data column index.</summary>
        public object this[int row, int col]
        {
            get { return GetCellValue(row, Columns[col]); }
        }

        public object this[int row, string field]
        {
            get { C1DataColumn c = Columns[field]; return c == null ? null : GetCellValue(row, c); }
        }

        /// <summary>Current row.</summary>
        public int Row
        {
            get { return View.CurrentCell?.RowIndex ?? -1; }
            set
            {
                if (value < 0 || value >= View.Rows.Count) return;
                int col = View.CurrentCell?.ColumnIndex ?? FirstVisibleColumn();
                if (col >= 0) View.CurrentCell = View.Rows[value].Cells[col];
            }
        }

        /// <summary>Current display column index.</summary>
        public int Col
        {
            get { return View.CurrentCell?.ColumnIndex ?? -1; }
            set
            {
                int row = View.CurrentCell?.RowIndex ?? -1;
                if (row >= 0 && value >= 0 && value < View.Columns.Count && View.Columns[value].Visible) View.CurrentCell = View.Rows[row].Cells[value];
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn c in View.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        public PointAtEnum PointAt(int x, int y)
        {
            DataGridView.HitTestInfo hit = View.HitTest(x, y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell: return PointAtEnum.AtDataArea;
                case DataGridViewHitTestType.ColumnHeader: return PointAtEnum.AtColumnHeader;
                case DataGridViewHitTestType.RowHeader: return PointAtEnum.AtRowSelect;
                case DataGridViewHitTestType.None: return PointAtEnum.NotInGrid;
                // This stub gives AtCaption for any other hit type, so it never returns
                // AtColumnFooter, AtFilterBar, AtSplitHeader or the group values that C1TrueDBGrid
                // reports for those areas.
                default: return PointAtEnum.AtCaption;
            }
        }

        public int RowContaining(int y)
        {
            DataGridView.HitTestInfo hit = View.HitTest(5, y);
            if (hit.RowIndex >= 0) return hit.RowIndex;
            for (int i = 0; i < View.Rows.Count; i++)
            {
                Rectangle r = View.GetRowDisplayRectangle(i, false);
                if (r.Height > 0 && y >= r.Top && y < r.Bottom) return i;
            }
            return -1;
        }

        #endregion

        #region Events of the inner grid

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var display = View.Columns[e.ColumnIndex].Tag as C1DisplayColumn;
            if (display == null) return;
            object shown = display.DataColumn.ValueItems.Display(e.Value);
            if (!ReferenceEquals(shown, e.Value))
            {
                e.Value = shown;
                e.FormattingApplied = true;
            }
            var style = new Style();
            if (AlternatingRows)
            {
                Style rowStyle = e.RowIndex % 2 == 0 ? EvenRowStyle : OddRowStyle;
                style.BackColor = rowStyle.BackColor;
            }
            if (FetchRowStyles)
            {
                FetchRowStyle?.Invoke(this, new FetchRowStyleEventArgs(e.RowIndex, style));
            }
            if (display.FetchStyle)
            {
                FetchCellStyle?.Invoke(this, new FetchCellStyleEventArgs(e.RowIndex, e.ColumnIndex, style));
            }
            if (!style.BackColor.IsEmpty) e.CellStyle.BackColor = style.BackColor;
            if (!style.ForeColor.IsEmpty) e.CellStyle.ForeColor = style.ForeColor;
            if (style.Font != null) e.CellStyle.Font = style.Font;
        }

        private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (refreshing) return;
            var display = e.Column.Tag as C1DisplayColumn;
            if (display == null) return;
            var args = new ColResizeEventArgs(e.Column.Index, display);
            ColResize?.Invoke(this, args);
            refreshing = true;
            if (args.Cancel) e.Column.Width = display.Width; else display.Width = e.Column.Width;
            refreshing = false;
        }

        private void View_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var args = new CancelEventArgs();
            BeforeDelete?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void View_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            var args = new ErrorEventArgs(e.Exception);
            Error?.Invoke(this, args);
            e.ThrowException = false;
        }

        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            C1DataColumn c = ColumnOfView(e.ColumnIndex);
            if (c == null) return;
            if ((ModifierKeys & Keys.Control) == 0) SelectedCols.Clear();
            SelectedCols.Add(c);
            HeadClick?.Invoke(this, new ColEventArgs(e.ColumnIndex, c));
        }

        #endregion

        #region Layout files

        /// <summary>Writes the display columns (order, width, visibility) to an XML file.</summary>
        public void SaveLayout(string fileName)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Layout");
            doc.AppendChild(root);
            foreach (C1DisplayColumn d in Splits[0].DisplayColumns)
            {
                XmlElement e = doc.CreateElement("Column");
                e.SetAttribute("DataField", d.DataColumn.DataField);
                e.SetAttribute("Width", d.Width.ToString());
                e.SetAttribute("Visible", d.Visible.ToString());
                root.AppendChild(e);
            }
            doc.Save(fileName);
        }

        /// <summary>Reads a file written by SaveLayout; columns it does not name stay behind the named ones.</summary>
        public void LoadLayout(string fileName)
        {
            if (!File.Exists(fileName)) return;
            var doc = new XmlDocument();
            doc.Load(fileName);
            refreshing = true;
            int index = 0;
            foreach (XmlElement e in doc.SelectNodes("/Layout/Column"))
            {
                C1DisplayColumn d = Splits[0].DisplayColumns[e.GetAttribute("DataField")];
                if (d == null) continue;
                int width;
                if (int.TryParse(e.GetAttribute("Width"), out width)) d.Width = width;
                bool visible;
                if (bool.TryParse(e.GetAttribute("Visible"), out visible)) d.Visible = visible;
                int current = Splits[0].DisplayColumns.IndexOf(d);
                Splits[0].DisplayColumns.RemoveAt(current);
                Splits[0].DisplayColumns.Insert(index++, d);
            }
            refreshing = false;
            RefreshView();
        }

        #endregion

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
