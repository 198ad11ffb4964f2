/*
 * Named setting holding the area style of the profile's draw area.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileDrawAreaSetting : IBaseSetting
    {
        IFOGAreaSetting Area { get; set; }
    }
}
