/*
 * Reverses the inherited level test, so a pipe passes when its top lies no higher than the manhole
 * top.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Validation.Pipe
{
    public sealed class HEValidatorPipeTopBelowManholeTop : HEValidatorPipeTopAboveManholeTop
    {
        #region Constructors

        public HEValidatorPipeTopBelowManholeTop(ICalveNia project) :
            base(project)
        {            
        }

        #endregion

        #region Protected

        protected override bool ValidateLevels(double manholeLevel, double pipeLevel)
        {
            // Example: manhole 5.00 and pipe 4.99 give a difference of 0.01, which passes only if
            // LevelEpsilon is at least 0.01.
            return manholeLevel - pipeLevel <= LevelEpsilon;
        } 
        #endregion
    }
}
