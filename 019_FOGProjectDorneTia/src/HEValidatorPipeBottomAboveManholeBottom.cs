/*
 * Sets up the shared pipe-versus-manhole level check to compare against the upstream manhole's
 * bottom level and bottom status, using the pipe-above-manhole warning text.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validates pipe bottom level above bottom level of the corresponding (upper stream) manhole
    /// </summary>
    public class HEValidatorPipeBottomAboveManholeBottom : HeValidatorPipeLevelWithManhole
    {
        public HEValidatorPipeBottomAboveManholeBottom(ICalveNia project)
            : base(project)
        {
        }

        protected override void Init()
        {
            base.Init();
            m_manholeLevelField = StructureConstants.Manholes.BOTTOM_LEVEL;
            m_manholeLevelStatusField = StructureConstants.Manholes.BOTTOM_STATUS;
            m_errorMessage = Properties.Resources.WARNING_PIPE_LEVEL_ABOVE_MANHOLE;
        }

        protected override bool ValidateLevels(double manholeLevel, double pipeLevel)
        {
            // Returns true when the manhole bottom is at or above the pipe level; for example,
            // manhole 5.0 and pipe 4.8 gives true, and pipe 5.2 gives false.
            return manholeLevel >= pipeLevel;
        }
    }
}
