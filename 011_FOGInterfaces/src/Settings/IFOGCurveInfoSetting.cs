/*
 * One curve's settings: name, caption, engine, visibility, switches for drawing the maximum,
 * minimum and average, and its line style.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    public interface IFOGCurveInfoSetting : IBaseSetting, ISettingContainer
    {
        IFOGStringSetting Name { get; set; }

        IFOGStringSetting Caption { get; set; }

        IFOGIntSetting Engine { get; set; }

        IFOGBoolSetting IsVisible { get; set; }

        /// <summary>
        /// IsExternal is a plain bool rather than a setting object, so it carries no separate
        /// default value.
        /// </summary>
        bool IsExternal { get; set; }

        IFOGBoolSetting IsDrawMax { get; set; }

        IFOGBoolSetting IsDrawMin { get; set; }

        IFOGBoolSetting IsDrawAvr { get; set; }

        IFOGLineSetting Line { get; set; }
    }
}
