/*
 * An area filled from one color to another, with a border line.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    public interface IFOGGradientAreaSetting : IBaseSetting
    {
        IFOGColorSetting FromColor { get; set; }

        IFOGColorSetting ToColor { get; set; }

        IFOGLineSetting Border { get; set; }
    }
}
