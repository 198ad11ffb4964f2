/*
 * Look of a table cell: fill color, border, text, and switches for its vertical and horizontal
 * lines.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGCellSetting : IBaseSetting
    {
        IFOGColorSetting Color { get; set; }
        IFOGLineSetting Border { get; set; }
        IFOGTextSetting Text { get; set; }

        IFOGBoolSetting IsDrawVerticalLine { get; set; }
        IFOGBoolSetting IsDrawHorizontalLine { get; set; }
    }
}
