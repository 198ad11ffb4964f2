/*
 * Pipe drawing: the changeable line styles, plus a legend switch and legend line styles for normal
 * and selected pipes.
 */
namespace FOG.Interfaces.Settings
{
    #region IFOGPipeSetting

    public interface IFOGPipeSetting: IChangableLinearElementSetting, IBaseSetting
    {
        IFOGBoolSetting IsDrawLegend { get; set; }
 
        IFOGLineSetting LegendLine { get; set; }

        IFOGLineSetting SelectedLegendLine { get; set; }
    }

    #endregion
}
