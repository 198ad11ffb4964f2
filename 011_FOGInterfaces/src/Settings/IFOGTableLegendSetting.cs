/*
 * Legend setting that wraps the set of table row settings.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGTableLegendSetting : IBaseSetting
    {
        ITableSetSetting TableSet { get; set; }
    }
}
