/*
 * Holds the tabular data graph's work area as a getter-only reference.
 */
namespace FOG.Interfaces.Settings
{
    public interface ITabularDataGraphControlSetting
    {
        ITabularDataWorkAreaSetting WorkArea { get; }
    }
}
