using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The user interface configuration of a HystemExtran 7 project.
    /// </summary>
    public sealed class He7ProjectGuiConfiguration : HystemExtranProjectGuiConfiguration
    {
        public He7ProjectGuiConfiguration(ICalveNia currentProject)
            : base(currentProject)
        {
        }
    }

    /// <summary>
    /// The values a longitudinal profile of a HystemExtran 7 network shows.
    /// </summary>
    public sealed class He7LongitudinalProfileValuesProvider : HystemExtranLongitudinalProfileValuesProvider
    {
        public He7LongitudinalProfileValuesProvider(IFogStructure fogStructure)
            : base(fogStructure)
        {
        }
    }
}
