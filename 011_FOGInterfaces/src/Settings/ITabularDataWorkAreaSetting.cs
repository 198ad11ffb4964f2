/*
 * Tabular data work area: both axes, background, draw area and section styles; unlike the other
 * work areas, it is not an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    public interface ITabularDataWorkAreaSetting
    {
        IAxisAreaSetting AxisX { get; set; }

        IAxisAreaSetting AxisY { get; set; }

        IBackgroundAreaSetting BackgroundArea { get; set; }

        ICSDrawAreaSetting DrawArea { get; set; }

        IFOGTabularDataSetting Construct { get; set; }
    }
}
