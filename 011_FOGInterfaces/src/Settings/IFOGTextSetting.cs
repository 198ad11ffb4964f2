/*
 * Text style: font, color and rotation angle, each a getter-only reference to a sub-setting.
 */
using System.Drawing;

namespace FOG.Interfaces.Settings
{
    public interface IFOGTextSetting : IBaseSetting
    {
        IFOGFontSetting Font { get; }
        
        IFOGColorSetting Color { get; }

        IFOGFloatSetting RotateAngle { get; }
    }
}
