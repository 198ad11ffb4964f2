// Plain stand-in for ComponentOne C1Chart: the enumerations the viewer parts name.
using System;

namespace C1.Win.C1Chart
{
    public enum Chart2DTypeEnum { XYPlot, Bar, Area, Step, Pie, Polar, Radar, Bubble, Candle, HiLo, HiLoOpenClose, Gantt }

    public enum FormatEnum { General, NumericGeneral, DateShort, DateLong, DateTime, MediumDateTime, DDMMMHHmm, HHmm, TimeShort, DateManual }

    public enum ChartRegionEnum { Nowhere, ChartArea, PlotArea, AxisX, AxisY, AxisY2, Header, Footer, Legend }

    public enum CoordinateFocusEnum { XCoord, YCoord, XandYCoord }

    public enum LinePatternEnum { Solid, Dash, Dot, DashDot, DashDotDot, None }

    public enum SymbolShapeEnum { None, Box, Dot, Tri, Diamond, Star, Cross, DiagCross, InvertedTri, HorizontalLine, VerticalLine }

    [Flags]
    public enum HighlightActivationEnum { None = 0, MouseMove = 1, MouseClick = 2, Always = 4, IfBlur = 8 }

    public enum PlotElementEnum { Default, Series, DataPoint, Points, Lines, Legend }

    public enum CompassEnum { North, South, East, West }

    public enum ScrollBarAppearanceEnum { Normal, Flat, XP, FlatControl }
}
