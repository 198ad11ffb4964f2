/*
 * Curve legend area: a getter-only draw switch, plus area and text styles.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileCurveLegendAreaSetting : IBaseSetting
    {
        IFOGBoolSetting IsDraw { get; }
        
        IFOGAreaSetting Area { get; set; }
        
        IFOGTextSetting Text { get; set; }
    }
}
