/*
 * A row of string cells with a font and text, border and back colours, plus a height and a cell
 * count. Cells are appended with AddCell, read or replaced by index, and removed together by
 * Clear.
 */
using System;
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IRowTableObject
    {
        String this[Int32 index] { get; set; }

        Font TextFont { get; set; }
        Color TextColor { get; set; }
        Color BorderColor { get; set; }
        Color BackColor { get; set; }

        Int32 Height { get; }
        Int32 Count { get; }

        void AddCell(String cellValue);
        void Clear();
    }
}
