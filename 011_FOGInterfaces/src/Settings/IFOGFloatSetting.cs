/*
 * A float setting with a current and a default value.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGFloatSetting : IBaseSetting
    {
        float DefaultValue { get; set; }
        float Value { get; set; }
    }
}
