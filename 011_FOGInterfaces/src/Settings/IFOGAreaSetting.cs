/*
 * Fill colors, border line and symbol radius of an area. All are getter-only, so the sub-settings
 * can be changed through this interface but not replaced.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGAreaSetting : IBaseSetting
    {
        IFOGColorSetting BackColor { get; }

        IFOGColorSetting ForeColor { get; }

        IFOGLineSetting Border { get; }
        
        IFOGIntSetting RadiusSymbol { get; }
    }
}
