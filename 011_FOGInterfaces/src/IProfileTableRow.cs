/*
 * A profile table row: an indexable, enumerable list of cells with a caption, a unit, a setting
 * name, a link target and the inherited data representation mode. Cells are added as ready items
 * or from a double, int or string value, and CreateCell makes a new cell object.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IProfileTableRow : IEnumerable<ITableRowItem>, IProfileTableRowSettings
    {
        RowLinkTarget RowLinkTarget { get; set; }
        String SettingName { get; set; }
        String Caption { get; set; }
        String Unit { get; set; }
        Int32 Count { get;}
        ITableRowItem this[Int32 index] { get; set; }
        void Add(ITableRowItem item);
        void Add(Double value);
        void Add(Int32 value);
        void Add(String value);
        void Clear();

        ITableRowItem CreateCell();
    }
}
