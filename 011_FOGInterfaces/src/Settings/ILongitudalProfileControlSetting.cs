/*
 * Named control setting of the longitudinal profile, holding its work area.
 */
namespace FOG.Interfaces.Settings
{
    public interface ILongitudalProfileControlSetting : IBaseSetting
    {
        IProfileWorkAreaSetting WorkArea { get; set; }
    }
}
