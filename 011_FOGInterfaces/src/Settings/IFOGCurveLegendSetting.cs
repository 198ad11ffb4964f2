/*
 * Legend setting that wraps a curve set.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGCurveLegendSetting : IBaseSetting
    {
        ICurveSetSetting CurveSet { get; set; }
    }
}
