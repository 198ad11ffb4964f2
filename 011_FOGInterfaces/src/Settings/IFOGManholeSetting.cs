/*
 * Manhole drawing: the selected and changed line styles from the base interface, plus a legend
 * switch and legend symbols for the normal, changed and selected states.
 */
namespace FOG.Interfaces.Settings
{
    #region IFOGManholeSetting

    public interface IFOGManholeSetting: IChangableLinearElementSetting, IBaseSetting
    {
        IFOGBoolSetting IsDrawLegend { get; set; }

        IFOGSymbolSetting LegendSymbol { get; set; }

        IFOGSymbolSetting ChangedLegendSymbol { get; set; }
        IFOGSymbolSetting SelectedLegendSymbol { get; set; }
    }

    #endregion

}
