/*
 * Creates the text, area and line settings objects used by graph controls, each tagged with the
 * caller's setting name. Line settings start from a random line setting.
 * ConstructAreaSettingFromLine derives an area setting from an existing line. It edits the objects
 * returned by the new area's Border, ForeColor and BackColor properties in place.
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    internal class GraphicSettingsFactory : IGraphicSettingsFactory
    {

        #region IGraphicSettingsFactory Members

        public IFOGTextSetting CreateTextSetting(string settingName)
        {
            return new FOGTextSetting(settingName);
        }

        public IFOGAreaSetting CreateAreaSetting(string settingName)
        {
            return new FOGAreaSetting(settingName);
        }

        public IFOGLineSetting CreateLineSetting(string settingName)
        {
            // The random setting's name is overwritten with the one requested.
            IFOGLineSetting resLineSetting = FOGLineSetting.GetRandomLineSetting();
            resLineSetting.SettingName = settingName;
            return resLineSetting;
        }

        public IFOGAreaSetting ConstructAreaSettingFromLine(IFOGLineSetting lineSetting, string settingName)
        {
            IFOGAreaSetting resAreaSetting = CreateAreaSetting(settingName);
            IFOGLineSetting borderLine = resAreaSetting.Border;
            // The line's alpha is dropped and replaced by 170. For example, an opaque (255,0,0)
            // line gives a border of ARGB (170,255,0,0).
            borderLine.Color = Color.FromArgb(170, lineSetting.Color.R, lineSetting.Color.G, lineSetting.Color.B);
            borderLine.DashStyle = lineSetting.DashStyle;
            borderLine.DefaultColor = lineSetting.DefaultColor;
            borderLine.DefaultDashStyle = lineSetting.DefaultDashStyle;
            borderLine.DefaultWidth = lineSetting.DefaultWidth;
            // The current width is fixed at 1, while DefaultWidth still copies the line's default.
            borderLine.Width = 1;

            IFOGColorSetting fAreaColorSetting = resAreaSetting.ForeColor;
            fAreaColorSetting.Color = Color.FromArgb(170, lineSetting.Color.R, lineSetting.Color.G, lineSetting.Color.B);
            // The default color gets the same alpha 170, so resetting to defaults keeps the
            // translucency.
            fAreaColorSetting.DefaultColor = Color.FromArgb(170, lineSetting.DefaultColor.R, lineSetting.DefaultColor.G, lineSetting.DefaultColor.B);

            IFOGColorSetting bAreaColorSetting = resAreaSetting.BackColor;
            // Back color is set identical to fore color, so the area starts as one uniform
            // translucent color.
            bAreaColorSetting.Color = Color.FromArgb(170, lineSetting.Color.R, lineSetting.Color.G, lineSetting.Color.B);
            bAreaColorSetting.DefaultColor = Color.FromArgb(170, lineSetting.DefaultColor.R, lineSetting.DefaultColor.G, lineSetting.DefaultColor.B);

            return resAreaSetting;
        }

        #endregion
    }
}
