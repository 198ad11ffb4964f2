/*
 * A color setting with a current and a default System.Drawing.Color.
 */
using System.Drawing;

namespace FOG.Interfaces.Settings
{
    public interface IFOGColorSetting : IBaseSetting
    {
        Color DefaultColor { get; set; }
        Color Color { get; set; }
    }
}
