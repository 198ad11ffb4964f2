/*
 * Section line and point styles for tabular data; not an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGTabularDataSetting
    {
        IFOGLineSetting SectionLine { get; set; }

        IFOGAreaSetting SectionPoint { get; set; }
    }
}
