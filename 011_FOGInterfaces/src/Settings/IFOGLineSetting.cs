/*
 * Line style with width, color and dash style, each with a default, plus a flag for an arrow at
 * the line's end; only that flag has no default.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace FOG.Interfaces.Settings
{
    public interface IFOGLineSetting : IBaseSetting
    {
        int DefaultWidth { get; set; }
        Color DefaultColor { get; set; }
        DashStyle DefaultDashStyle { get; set; }

        int Width { get; set; }
        Color Color { get; set; }
        DashStyle DashStyle { get; set; }
        bool AddArrowToEnd { get; set; }
    }
}
