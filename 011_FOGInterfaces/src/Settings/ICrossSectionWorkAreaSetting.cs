/*
 * Cross-section work area: two axes, a background, a draw area, and the line and point styles of
 * the section construct.
 */
namespace FOG.Interfaces.Settings
{
    #region ICrossSectionWorkAreaSetting

    public interface ICrossSectionWorkAreaSetting : IBaseSetting
    {
        IAxisAreaSetting AxisX { get; set; }

        IAxisAreaSetting AxisY { get; set; }

        IBackgroundAreaSetting BackgroundArea { get; set; }
        
        ICSDrawAreaSetting DrawArea { get; set; }

        IFOGCrossingSectionSetting Construct { get; set; }
    }

    #endregion
}
