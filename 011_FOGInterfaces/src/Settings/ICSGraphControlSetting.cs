/*
 * Holds the cross-section graph's work area; it is not an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    #region ICrossSectionGraphControlSetting

    public interface ICSGraphControlSetting
    {
        ICrossSectionWorkAreaSetting WorkArea { get; set; }
    }

    #endregion
}
