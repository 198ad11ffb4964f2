// Plain stand-in for ComponentOne C1List: a list of text items (filled with AddItem) on a WinForms
// CheckedListBox when items are chosen by check boxes, else on a ListBox.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public enum DataModeEnum { Normal, AddItem }

    public enum LineStyleEnum { None, Single, Double, Raised, Inset }

    public enum SelectionModeEnum { One, MultiSimple, MultiExtended, CheckBox }

    public class RowDivider
    {
        public LineStyleEnum Style { get; set; }
    }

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

    public class C1List : UserControl, ISupportInitialize
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private SelectionModeEnum selectionMode = SelectionModeEnum.One;

        public C1List()
        {
            Controls.Add(list);
        }

        /// <summary>Separator of the columns in a text given to AddItem.</summary>
        public char AddItemSeparator { get; set; } = ';';
        public bool AllowColMove { get; set; }
        public bool AllowSort { get; set; }
        public bool ColumnHeaders { get; set; }
        public DataModeEnum DataMode { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public bool ExtendRightColumn { get; set; }
        public List<Image> Images { get; } = new List<Image>();
        public long MatchEntryTimeout { get; set; }
        public PreviewInfo PreviewInfo { get; } = new PreviewInfo();
        public PrintInfo PrintInfo { get; } = new PrintInfo();
        public string PropBag { get; set; }
        public RowDivider RowDivider { get; } = new RowDivider();
        public Color RowSubDividerColor { get; set; }
        public bool ShowHeaderCheckBox { get; set; }

        public SelectionModeEnum SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
                list.CheckOnClick = value == SelectionModeEnum.CheckBox;
            }
        }

        /// <summary>Adds a row; the text holds the cells separated by AddItemSeparator.</summary>
        public void AddItem(string item)
        {
            list.Items.Add(new Row(item, AddItemSeparator));
        }

        public void ClearItems()
        {
            list.Items.Clear();
        }

        public int ListCount => list.Items.Count;

        /// <summary>The chosen rows: the checked ones in check-box mode, else the selected ones.</summary>
        public IEnumerable<int> SelectedIndices
        {
            get
            {
                return selectionMode == SelectionModeEnum.CheckBox
                    ? list.CheckedIndices.Cast<int>().ToList()
                    : list.SelectedIndices.Cast<int>().ToList();
            }
        }

        public string GetItemText(int row, int col)
        {
            if (row < 0 || row >= list.Items.Count) return string.Empty;
            string[] cells = ((Row)list.Items[row]).Cells;
            return col >= 0 && col < cells.Length ? cells[col] : string.Empty;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private class Row
        {
            public Row(string text, char separator)
            {
                Cells = (text ?? string.Empty).Split(separator);
            }

            public string[] Cells { get; }

            /// <summary>
            /// The cells are joined into one line of text here, while the C1 control shows them in
            /// separate columns.
            /// </summary>
            public override string ToString() => string.Join("  ", Cells);
        }
    }
}
