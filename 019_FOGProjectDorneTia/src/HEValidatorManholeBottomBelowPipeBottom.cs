/*
 * Fills in the manhole-to-pipe level check for bottom levels. Init points the base class at the
 * manhole bottom level and status fields and at its warning text, and ValidateLevels accepts a
 * pipe end only when the manhole bottom is not below it.
 */
using FOG.Project.DorneTia.Properties;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides warnings for manhole bottom levels and pipe bottom levels which are connected.
    /// </summary>
    public sealed class HEValidatorManholeBottomBelowPipeBottom : HEValidatorManholeLevelWithPipe
    {
        public HEValidatorManholeBottomBelowPipeBottom(ICalveNia project) : base(project)
        {
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME,
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.BOTTOM_STATUS);
            m_manholeLevelField = StructureConstants.Manholes.BOTTOM_LEVEL;
            m_manholeLevelStatusField = StructureConstants.Manholes.BOTTOM_STATUS;
            m_errorMessage = Resources.WARNING_MANHOLE_BOTTOM_BELOW_PIPE_BOTTOM;
        }

        /// <summary>
        /// True means acceptable. Example: a manhole bottom of 10.0 against a pipe end at 10.2
        /// returns false, so the base class raises the warning; 10.2 against 10.2 passes.
        /// </summary>
        protected override bool ValidateLevels(double manholeBottomLevel, double pipeBottomLevel)
        {
            return manholeBottomLevel >= pipeBottomLevel;
        }
    }
}
