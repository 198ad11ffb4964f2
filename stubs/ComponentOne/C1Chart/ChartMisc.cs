// Plain stand-in for ComponentOne C1Chart: titles, legend, interaction and tooltip settings.
using System;
using System.Drawing;

namespace C1.Win.C1Chart
{
    /// <summary>Header or footer text drawn above or below the plot.</summary>
    public class Title
    {
        public bool Visible { get; set; }
        public string Text { get; set; } = string.Empty;
    }

    public class Legend
    {
        public bool Visible { get; set; } = true;
        public CompassEnum Compass { get; set; } = CompassEnum.East;
    }

    /// <summary>Mouse interaction settings; the stand-in keeps them and translates/zooms nothing.</summary>
    public class Interaction
    {
        public bool Enabled { get; set; }
        public string RotateData { get; set; }
        public string ScaleData { get; set; }
        public string TranslationData { get; set; }
        public string ZoomData { get; set; }
    }

    public class ChartToolTip
    {
        public bool Enabled { get; set; }
        public PlotElementEnum PlotElement { get; set; }
    }

    public class ShowTooltipEventArgs : EventArgs
    {
        public string TooltipText { get; set; }
    }

    public delegate void ShowTooltipEventHandler(object sender, ShowTooltipEventArgs e);
}
