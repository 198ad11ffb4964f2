using FOG.Interfaces;
using FOG.Project.SpecificObjects.Parameters;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The parameter sets of a HystemExtran 7 project, shown in the multiple parameter sets dialog.
    /// </summary>
    public sealed class He7ParameterSetManager : FogParameterSetManager
    {
        public He7ParameterSetManager(IFogStructure structure)
            : base(structure)
        {
            m_parameterSetsContainer = new He7ParameterSetsContainer(structure);
        }

        private sealed class He7ParameterSetsContainer : ParameterSetsContainer
        {
            public He7ParameterSetsContainer(IFogStructure structure)
                : base(structure)
            {
            }

            protected override IFogParameterSets InstantiateParameterSets()
            {
                return new He7ParameterSets();
            }
        }
    }

    /// <summary>
    /// The project type brings no parameter set editors of its own; the plug-ins add theirs
    /// (the 2D model and simulation parameters).
    /// </summary>
    public sealed class He7ParameterSets : FogStandardParameterSets
    {
    }
}
