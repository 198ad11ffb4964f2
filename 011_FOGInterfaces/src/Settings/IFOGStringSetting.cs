/*
 * A string setting with a current and a default value.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGStringSetting : IBaseSetting
    {
        string DefaultValue { get; set; }
        string Value { get; set; }
    }
}
