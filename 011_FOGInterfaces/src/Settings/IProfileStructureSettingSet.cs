/*
 * Holds one structure setting each for pumps, weirs and regulation.
 */
namespace FOG.Interfaces.Settings
{
    public interface IProfileStructureSettingSet : IBaseSetting
    {
        IProfileStructureSetting PumpSetting { get; set; }
        IProfileStructureSetting WeirSetting { get; set; }
        IProfileStructureSetting RegulationSetting { get; set; }
    }
}
