/*
 * A symbol shape from TypeSymbol with its default, plus an area style and an int radius.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    public interface IFOGSymbolSetting : IBaseSetting
    {
        TypeSymbol DefaultSymbol { get; set; }

        TypeSymbol Symbol { get; set; }

        IFOGAreaSetting Area { get; set; }

        IFOGIntSetting RadiusSymbol { get; set; }
    }
}
