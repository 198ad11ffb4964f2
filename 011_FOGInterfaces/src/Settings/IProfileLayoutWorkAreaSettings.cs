/*
 * Switches for taking profile data and extent from the map and for a fixed X-axis scale, with that
 * scale as an int; not an IBaseSetting.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileLayoutWorkAreaSettings
    {
        IFOGBoolSetting UseMapProfileData { get; set; }
        IFOGBoolSetting UseMapProfileExtent { get; set; }
        IFOGBoolSetting UseXAxisScaleToLayout { get; set; }
        IFOGIntSetting XAxisScaleToLayout { get; set; }
    }
}
