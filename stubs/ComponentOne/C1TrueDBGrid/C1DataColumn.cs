// Plain stand-in for ComponentOne C1TrueDBGrid: the data columns of a grid and their value items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public class ValueItem
    {
        public ValueItem()
        {
        }

        public ValueItem(object value, object displayValue)
        {
            Value = value;
            DisplayValue = displayValue;
        }

        public object Value { get; set; }
        public object DisplayValue { get; set; }
    }

    public class ValueItemCollection : List<ValueItem>
    {
    }

    /// <summary>Value items translate stored values into the text shown.</summary>
    public class ValueItems
    {
        public ValueItemCollection Values { get; } = new ValueItemCollection();
        public PresentationEnum Presentation { get; set; }
        public bool Translate { get; set; }
        public bool Validate { get; set; }

        internal object Display(object value)
        {
            if (!Translate || value == null) return value;
            ValueItem item = Values.FirstOrDefault(v => Equals(Convert.ToString(v.Value), Convert.ToString(value)));
            return item != null ? item.DisplayValue : value;
        }
    }

    public class C1DataColumn
    {
        private string filterText = string.Empty;

        public C1DataColumn()
        {
        }

        public C1DataColumn(string caption, Type dataType)
        {
            Caption = caption;
            DataType = dataType;
        }

        internal C1TrueDBGrid Grid { get; set; }

        public string DataField { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public Type DataType { get; set; } = typeof(string);
        public string NumberFormat { get; set; } = string.Empty;
        public string FooterText { get; set; } = string.Empty;
        public object Tag { get; set; }
        public ValueItems ValueItems { get; } = new ValueItems();

        /// <summary>Level of the column in a hierarchical view (0 for the master table).</summary>
        public int Level { get; set; }

        /// <summary>The filter bar cell offers the column's values in a list.</summary>
        public bool FilterDropdown { get; set; }

        /// <summary>Entry of the filter list that stands for no filter.</summary>
        public string FilterDropdownText { get; set; }

        /// <summary>Aggregate shown in the column footer.</summary>
        public AggregateEnum Aggregate { get; set; }

        /// <summary>A control used to edit the cells of the column (e.g. a date picker).</summary>
        public Control Editor { get; set; }

        /// <summary>Text of the column's filter bar cell.</summary>
        public string FilterText
        {
            get { return filterText; }
            set { filterText = value ?? string.Empty; Grid?.ApplyFilter(); }
        }

        /// <summary>The stored value of the column in the given row of the grid.</summary>
        public object CellValue(int row)
        {
            return Grid?.GetCellValue(row, this);
        }

        /// <summary>The text shown for the column in the given row.</summary>
        public string CellText(int row)
        {
            object value = ValueItems.Display(CellValue(row));
            if (value == null || value is DBNull) return string.Empty;
            if (!string.IsNullOrEmpty(NumberFormat) && value is IFormattable) return ((IFormattable)value).ToString(NumberFormat, null);
            return value.ToString();
        }

        /// <summary>The value of the current row.</summary>
        public object Value
        {
            get { return Grid == null ? null : CellValue(Grid.Row); }
        }

        public void RefreshCell()
        {
            Grid?.RefreshView();
        }
    }

    public class C1DataColumnCollection : IEnumerable<C1DataColumn>
    {
        private readonly List<C1DataColumn> list = new List<C1DataColumn>();
        private readonly C1TrueDBGrid grid;

        internal C1DataColumnCollection(C1TrueDBGrid grid)
        {
            this.grid = grid;
        }

        public C1DataColumn this[int index] => list[index];

        /// <summary>The column of the data field (or caption); null when there is none.</summary>
        public C1DataColumn this[string name] =>
            list.FirstOrDefault(c => string.Equals(c.DataField, name, StringComparison.OrdinalIgnoreCase))
            ?? list.FirstOrDefault(c => string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase));

        public int Count => list.Count;

        public int IndexOf(C1DataColumn column) => list.IndexOf(column);

        public int Add(C1DataColumn column)
        {
            column.Grid = grid;
            list.Add(column);
            grid.ColumnAdded(column);
            return list.Count - 1;
        }

        public void Clear()
        {
            list.Clear();
        }

        internal void AddSilently(C1DataColumn column)
        {
            column.Grid = grid;
            list.Add(column);
        }

        public IEnumerator<C1DataColumn> GetEnumerator() => list.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
