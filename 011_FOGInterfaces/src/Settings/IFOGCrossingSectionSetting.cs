/*
 * Line and point styles of a section, both exposed as getter-only references.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGCrossingSectionSetting : IBaseSetting
    {
        IFOGLineSetting SectionLine { get; }

        IFOGAreaSetting SectionPoint { get; }
    }
}
