/*
 * One table cell that holds a list of object values and a settable separator string. Values are
 * appended as double, int, string or object and read or replaced by index.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ITableRowItem
    {
        IEnumerable<Object> Values { get; }
        Object this[Int32 index] { get; set; }
        Int32 Count { get; }
        String Separator { set; get; }

        void Add(Double item);
        void Add(Int32 item);
        void Add(String item);
        void Add(Object item);
        void Clear();
    }
}
