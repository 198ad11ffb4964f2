/*
 * Named dialog setting of the longitudinal profile, wrapping its control settings.
 */
namespace FOG.Interfaces.Settings
{
    public interface ILongitudalProfileDialogSetting : IBaseSetting
    {
        ILongitudalProfileControlSetting ControlSettings { get; set; }
    }
}
