/*
 * Section line and point styles for time series; not an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGTimeSeriesSetting
    {
        IFOGLineSetting SectionLine { get; set; }

        IFOGAreaSetting SectionPoint { get; set; }
    }
}
