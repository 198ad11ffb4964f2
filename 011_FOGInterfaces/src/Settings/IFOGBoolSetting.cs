/*
 * A bool setting holding both a current value and a default one.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGBoolSetting : IBaseSetting
    {
        bool DefaultValue { get; set; }
        bool Value { get; set; }
    }
}
