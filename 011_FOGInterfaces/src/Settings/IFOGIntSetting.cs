/*
 * An int setting with a current and a default value.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGIntSetting : IBaseSetting
    {
        int DefaultValue { get; set; }
        int Value { get; set; }
    }
}
