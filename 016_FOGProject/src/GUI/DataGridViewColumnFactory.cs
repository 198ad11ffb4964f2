/*
 * Builds a DataGridView column from a FOG column description. A description with a non-null lookup
 * gets a combobox column; otherwise a bool value type gets a checkbox column and any other type
 * gets a text box column. Both paths set a header with units and a name prefixed with col. They
 * also copy the read-only state, using gray text when read-only, set the value type and right
 * alignment for numeric types, and keep the description in Tag.
 */
using FOG.Common;
using FOG.Interfaces;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.Project.GUI
{
    public class DataGridViewColumnFactory
    {
        public DataGridViewColumn CreateDataGridColumn(IFogSpecialObjectTableColumn columnInfo)
        {
            // A column that implements the lookup interface but has a null Lookup still gets a
            // plain text column.
            if (columnInfo is IFogSpecialObjectTableColumnWithLookup && ((IFogSpecialObjectTableColumnWithLookup)columnInfo).Lookup != null)
            {
                return CreateDataGridComboboxColumn(columnInfo);
            }
            else
            {
                return CreateDataGridTextColumn(columnInfo);
            }
        }

        static DataGridViewColumn CreateDataGridTextColumn(IFogSpecialObjectTableColumn columnInfo)
        {
            DataGridViewColumn column;
            if (columnInfo.ValueType == typeof(bool))
                column = new DataGridViewCheckBoxColumn();
            else
                column = new DataGridViewTextBoxColumn();

            string caption = columnInfo.Caption;
            // Units go on a second header line: caption Depth with units m gives Depth, a line
            // break, then [m].
            if (!string.IsNullOrEmpty(columnInfo.Units))
                caption += Environment.NewLine + "[" + columnInfo.Units + "]";

            column.HeaderText = caption;
            column.Name = "col" + columnInfo.Name;
            // Tag carries the source description along with the grid column.
            column.Tag = columnInfo;
            column.ReadOnly = columnInfo.IsReadOnly;
            column.ValueType = columnInfo.ValueType;
            if (column.ReadOnly)
                column.DefaultCellStyle.ForeColor = SystemColors.GrayText;

            // For a generic value type its first type argument is tested, so a Nullable<int>
            // column is aligned like int.
            Type type = column.ValueType.IsGenericType ? column.ValueType.GetGenericArguments()[0] : column.ValueType;
            if (CommonUtils.IsNumericTypeCode(Type.GetTypeCode(type)))
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            var btrColumn = columnInfo as IFogSpecialObjectTableColumnFormatProvider;
            // A custom format is applied only on this path; the combobox path sets none.
            if (btrColumn != null && !string.IsNullOrEmpty(btrColumn.CustomFormat))
                column.DefaultCellStyle.Format = btrColumn.CustomFormat;

            return column;
        }

        static DataGridViewColumn CreateDataGridComboboxColumn(IFogSpecialObjectTableColumn columnInfo)
        {
            DataGridViewColumn column = new DataGridViewComboBoxColumn();

            string caption = columnInfo.Caption;
            if (!string.IsNullOrEmpty(columnInfo.Units))
                caption += Environment.NewLine + "[" + columnInfo.Units + "]";

            column.HeaderText = caption;
            column.Name = "col" + columnInfo.Name;
            column.Tag = columnInfo;
            column.ReadOnly = columnInfo.IsReadOnly;
            column.ValueType = columnInfo.ValueType;
            if (column.ReadOnly)
                column.DefaultCellStyle.ForeColor = SystemColors.GrayText;

            Type type = column.ValueType.IsGenericType ? column.ValueType.GetGenericArguments()[0] : column.ValueType;
            if (CommonUtils.IsNumericTypeCode(Type.GetTypeCode(type)))
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            return column;
        }
    }
}
