/*
 * Root of the longitudinal profile's drawing settings: area, both axes, background, draw area,
 * legends, table and content styles, followed by zoom and extent options.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileWorkAreaSetting : IBaseSetting
    {
        IFOGAreaSetting Area { get; set; }
        IAxisAreaSetting AxisX { get; set; }
        IAxisAreaSetting AxisY { get; set; }
        IBackgroundAreaSetting BackgroundArea { get; set; }
        IProfileDrawAreaSetting DrawArea { get; set; }
        IProfileLegendAreaSetting LegendArea { get; set; }
        IProfileCurveLegendAreaSetting CurveLegendArea { get; set; }
        ITableAreaSetting TableArea { get; set; }
        IFogContentPresentationSettings ContentPresentationSettings { get; set; }

        /// <summary>
        /// The zoom switches set how the full extent is found: along X, along Y, whether no-value
        /// spans count, and whether a height factor, given as an int, applies.
        /// </summary>
        IFOGBoolSetting IsZoomFullExtentByX { get; set; }
        IFOGBoolSetting IsZoomFullExtentByY { get; set; }
        IFOGBoolSetting IsZoomNoValueInFullExtent { get; set; }
        IFOGBoolSetting IsZoomOverHeightFactor { get; set; }
        IFOGIntSetting ValueZoomOverHeightFactor { get; set; }
        /// <summary>
        /// Manual extent is a switch plus four independent float bounds for the minimum and maximum
        /// of X and Y.
        /// </summary>
        IFOGBoolSetting IsManualExtentSetting { get; set; }
        IFOGFloatSetting ManualExtentMaxX { get; set; }
        IFOGFloatSetting ManualExtentMaxY { get; set; }
        IFOGFloatSetting ManualExtentMinX { get; set; }
        IFOGFloatSetting ManualExtentMinY { get; set; }
    }
}
