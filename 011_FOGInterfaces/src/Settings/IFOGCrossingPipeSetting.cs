/*
 * How a crossing pipe is drawn: a switch, its area style, and whether it appears in the legend and
 * with which symbol.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGCrossingPipeSetting : IBaseSetting
    {
        IFOGBoolSetting IsDraw { get; set; }

        IFOGAreaSetting Area { get; set; }

        IFOGBoolSetting IsDrawLegend { get; set; }

        IFOGSymbolSetting LegendSymbol { get; set; }
    }
}
