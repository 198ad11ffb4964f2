/*
 * Creates named text, area and line settings, and builds an area setting from an existing line
 * setting under a new name.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    public interface IGraphicSettingsFactory
    {
        IFOGTextSetting CreateTextSetting(string settingName);
        IFOGAreaSetting CreateAreaSetting(string settingName);
        IFOGLineSetting CreateLineSetting(string settingName);

        IFOGAreaSetting ConstructAreaSettingFromLine(IFOGLineSetting lineSetting, string settingName);
    }
}
