/*
 * Table model built from two list-based collections. ProfileTableRow holds cells along with
 * descriptive data such as its setting name, caption, unit, link target and representation mode.
 * TableRowArray holds such rows. Cells are TableRowItem objects, made from a double, int or string
 * passed to Add, or created empty by CreateCell. Both collections return null for an out-of-range
 * read; on an out-of-range write, the row ignores it while the array appends.
 */
using System.Collections.Generic;
using System.Collections;
using FOG.Interfaces;
using System.Linq;


namespace FOG.GraphControls.ConstructPrimitive
{


    /// <summary>
    /// Строка таблицы, содержащая набор элементов
    /// </summary>
    class ProfileTableRow : IProfileTableRow
    {
        /// <summary>
        /// Формируем новую строку таблицы
        /// </summary>
        /// <param name="settingName">имя опции</param>
        /// <param name="caption">заголовок опции</param>
        /// <param name="unit">единица измерения опции</param>
        /// <param name="rowLinkTarget">Назначение строки в таблице</param>
        public ProfileTableRow(string settingName, string caption, string unit, RowLinkTarget rowLinkTarget)
        {
            SettingName = settingName;
            Caption = caption;
            Unit = unit;
            RowLinkTarget = rowLinkTarget;
            // New rows default to Summary representation; RowLinkTarget comes from the caller.
            DataRepresentation = RowDataRepresentationMode.Summary;
        }

        #region IProfileTableRow Members

        /// <summary>
        /// Куда указывает строка
        /// </summary>
        public RowLinkTarget RowLinkTarget
        {
            get;
            set;
        }

        /// <summary>
        /// Что выдает строка
        /// </summary>
        public RowDataRepresentationMode DataRepresentation
        {
            get;
            set;
        }

        /// <summary>
        /// Имя опции
        /// </summary>
        public string SettingName
        {
            get; set;
        }

        /// <summary>
        /// Заголовок опции
        /// </summary>
        public string Caption
        {
            get; set;
        }

        /// <summary>
        /// Единица измерения опции
        /// </summary>
        public string Unit
        {
            get; set;
        }

        #endregion
        #region ITableRow Members



        public ITableRowItem this[int index]
        {
            get
            {
                // An out-of-range read gives null rather than throwing; index 2 on a two-cell row
                // returns null.
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                return m_items[index];
            }
            set
            {
                // An out-of-range write is silently dropped, so this setter cannot grow the row;
                // growth happens only through Add.
                if (index >= 0 && index < Count)
                {
                    m_items[index] = value;
                }
            }
        }

        public void Add(ITableRowItem item)
        {
            m_items.Add(item);
        }

        /// <summary>
        /// Each typed Add wraps the value in a new single-value TableRowItem cell.
        /// </summary>
        public void Add(double value)
        {
            Add(new TableRowItem(value));
        }

        public void Add(int value)
        {
            Add(new TableRowItem(value));
        }

        public void Add(string value)
        {
            Add(new TableRowItem(value));
        }

        public int Count
        {
            get
            {
                return m_items.Count;
            }
        }

        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>
        /// Returns an empty cell without adding it to the row; it appears in the row only after it
        /// is passed to Add.
        /// </summary>
        public ITableRowItem CreateCell()
        {
            return new TableRowItem();
        }

        public IEnumerator<ITableRowItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Cells in insertion order. The reference is readonly, and the contents change only
        /// through Add, Clear and the indexer.
        /// </summary>
        readonly List<ITableRowItem> m_items = new List<ITableRowItem>();
    }
    /// <summary>
    /// Коллекция строк в табличном представлении, имеющем заголовок.
    /// </summary>
    class TableRowArray : ITableRowArray
    {
        /// <summary>
        /// Rows in insertion order; duplicate setting names are allowed.
        /// </summary>
        protected List<IProfileTableRow> m_rows = new List<IProfileTableRow>();

        public IProfileTableRow this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                return m_rows[index];
            }
            set
            {
                // Unlike ProfileTableRow, an out-of-range write appends the row instead of being
                // ignored, so setting index 10 on a three-row array adds the row at index 3.
                if (index < 0 || index >= Count)
                {
                    Add(value);
                }
                else
                {
                    m_rows[index] = value;
                }
            }
        }

        public void AddRows(IEnumerable<IProfileTableRow> profileTableRows)
        {
            foreach (IProfileTableRow row in profileTableRows)
            {
                Add(row);
            }
        }

        public void Add(IProfileTableRow profileTableRow)
        {
            m_rows.Add(profileTableRow);
        }

        public int Count
        {
            get
            {
                return m_rows.Count;
            }
        }

        public void Clear()
        {
            m_rows.Clear();
        }

        /// <summary>
        /// One name per row in row order, duplicates and nulls included.
        /// </summary>
        public IList<string> GetSettingNames()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                result.Add(m_rows[i].SettingName);
            }
            return result;
        }

        public IEnumerable<IProfileTableRow> GetRowsCorrespondingToSetting(string settingName)
        {
            // Deferred LINQ query over m_rows. It runs when enumerated, so rows added or removed
            // later show up, and changing m_rows during that enumeration throws.
            return (from row in m_rows
                    where row.SettingName == settingName
                    select row).AsEnumerable<IProfileTableRow>();
        }

        public IEnumerator<IProfileTableRow> GetEnumerator()
        {
            return m_rows.GetEnumerator();
        }
#region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_rows.GetEnumerator();
        }

#endregion
    }
}
