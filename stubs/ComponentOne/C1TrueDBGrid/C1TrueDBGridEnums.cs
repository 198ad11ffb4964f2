// Plain stand-in for ComponentOne C1TrueDBGrid: enumerations and event signatures the viewer uses.
using System;
using System.Drawing;

namespace C1.Win.C1TrueDBGrid
{
    public enum DataViewEnum { Normal, Inverted, Form, GroupBy, Hierarchical, MultipleLines }

    public enum PresentationEnum { Normal, RadioButton, ComboBox, SortedComboBox, CheckBox }

    public enum VisualStyle { Custom, System, Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue, Office }

    public enum AlignHorzEnum { General, Near, Center, Far, Justify }

    public enum AggregateEnum { None, Count, Sum, Average, Min, Max, Std, StdPop, Var, VarPop, Custom }

    public class FetchCellStyleEventArgs : EventArgs
    {
        public FetchCellStyleEventArgs(int row, int col, Style style)
        {
            Row = row;
            Col = col;
            CellStyle = style;
        }

        public int Row { get; }
        public int Col { get; }
        public Style CellStyle { get; }
    }

    public delegate void FetchCellStyleEventHandler(object sender, FetchCellStyleEventArgs e);

    public class FetchRowStyleEventArgs : EventArgs
    {
        public FetchRowStyleEventArgs(int row, Style style)
        {
            Row = row;
            CellStyle = style;
        }

        public int Row { get; }
        public Style CellStyle { get; }
    }

    public delegate void FetchRowStyleEventHandler(object sender, FetchRowStyleEventArgs e);

    public class ColEventArgs : EventArgs
    {
        public ColEventArgs(int colIndex, C1DataColumn column)
        {
            ColIndex = colIndex;
            Column = column;
        }

        public int ColIndex { get; }
        public C1DataColumn Column { get; }
    }

    public delegate void ColEventHandler(object sender, ColEventArgs e);

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; set; }
        public bool Continue { get; set; }
    }

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void CancelEventHandler(object sender, CancelEventArgs e);

    public class ColResizeEventArgs : EventArgs
    {
        public ColResizeEventArgs(int colIndex, C1DisplayColumn column)
        {
            ColIndex = colIndex;
            Column = column;
        }

        public int ColIndex { get; }
        public C1DisplayColumn Column { get; }
        public bool Cancel { get; set; }
    }

    public delegate void ColResizeEventHandler(object sender, ColResizeEventArgs e);

    /// <summary>Cell look: colours, font and alignment.</summary>
    public class Style
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public AlignHorzEnum HorizontalAlignment { get; set; }
        public bool WrapText { get; set; }
    }
}
