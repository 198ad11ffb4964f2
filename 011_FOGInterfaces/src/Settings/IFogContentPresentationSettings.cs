/*
 * Gathers the styles for what is drawn inside a profile: the gabarite, ground level, manholes,
 * pipes, crossing pipes, curve and table legends, a reference height line and the structure
 * settings.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFogContentPresentationSettings : IBaseSetting
    {
        IFOGGabariteSetting Gabarite { get; set; }
        IFOGGroundLevelSetting GroundLevel { get; set; }
        IFOGManholeSetting Manhole { get; set; }
        IFOGPipeSetting Pipe { get; set; }
        IFOGCrossingPipeSetting CrossingPipe { get; set; }
        IFOGCurveLegendSetting CurveLegend { get; set; }
        IFOGTableLegendSetting TableLegend { get; set; }
        IFOGLineSetting ReferenceHeightLine{ get; set; }
        IProfileStructureSettingSet Structures { get; set; }
    }
}
