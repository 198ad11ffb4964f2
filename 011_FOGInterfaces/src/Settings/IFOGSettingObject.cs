/*
 * Marker interface for setting objects; it adds nothing to IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGSettingObject : IBaseSetting
    {
    }
}
