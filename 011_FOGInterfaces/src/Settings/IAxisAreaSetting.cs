/*
 * Settings for drawing an axis. The axis holds visibility, a caption text and a ruler. The ruler
 * holds the axis line, its label text, the breadth of the line area and switches for major marks,
 * minor marks, units and values. Both interfaces extend IBaseSetting, so each is named, copied and
 * read or written through a provider like every other setting.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    #region IAxisAreaSetting

    public interface IAxisAreaSetting : IBaseSetting
    {
        IFOGBoolSetting IsVisible { get; set; }
        
        IAxisRulerAreaSetting AxisRuler { get; set; }

        IFOGTextSetting Text { get; set; }
    }

    #endregion

    #region IAxisRulerAreaSetting

    public interface IAxisRulerAreaSetting : IBaseSetting
    {
        IFOGLineSetting Line { get; set; }

        IFOGTextSetting Text { get; set; }

        IFOGIntSetting LineAreaBreadth { get; set; }

        IFOGBoolSetting IsDrawMajorMarks { get; set; }

        IFOGBoolSetting IsDrawMinorMarks { get; set; }

        IFOGBoolSetting IsDrawUnits { get; set; }

        IFOGBoolSetting IsDrawValues { get; set; }
    }

    #endregion
}
