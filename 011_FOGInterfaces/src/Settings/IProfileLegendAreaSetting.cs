/*
 * Legend area of the profile: a text switch and style, and int sizes for the indicator width, line
 * width and point radius.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileLegendAreaSetting : IBaseSetting
    {
        IFOGBoolSetting IsDrawText { get; set; }
        IFOGTextSetting Text { get; set; }
        IFOGIntSetting WidthIndicator { get; set; }
        IFOGIntSetting WidthLine { get; set; }
        IFOGIntSetting RadiusPoint { get; set; }
    }
}
