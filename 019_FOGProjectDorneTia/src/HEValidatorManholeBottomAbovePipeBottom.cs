#region Using Directives

using FOG.Interfaces;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validation result :
    ///     - return Valid if there is no difference    between manhole bottom & pipe bottom.
    ///     - return No Decision if manhole  level is not available  or there is no associated manhole 
    ///     - return Warning if  manhole bottom > pipe bottom
    /// </summary>
    public class HEValidatorManholeBottomAbovePipeBottom : HEValidatorManholeLevelWithPipe   
    {
        #region Implementation of IFOgValidator

        public HEValidatorManholeBottomAbovePipeBottom(ICalveNia project) : base(project)
        {
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(
                                    StructureConstants.Manholes.ELEMENT_NAME,
                                    new[]
                                    {
                                        StructureConstants.Manholes.BOTTOM_LEVEL,
                                        StructureConstants.Manholes.BOTTOM_STATUS
                                    });

            // The bottom level and status of the manhole are compared with the pipe's end levels,
            // unmodified.
            m_manholeLevelField = StructureConstants.Manholes.BOTTOM_LEVEL;
            m_manholeLevelStatusField = StructureConstants.Manholes.BOTTOM_STATUS;
            m_errorMessage = Resources.MANHOLE_BOTTOM_IS_HIGHER_THAN_PIPE_KEEP_PREVIOUS;
        }

        protected override bool ValidateLevels(double manholeBottomLevel, double pipeBottomLevel)
        {
            // Equal levels pass. For example, a manhole bottom of 10.2 against a pipe bottom of
            // 10.0 fails.
            return manholeBottomLevel <= pipeBottomLevel;
        }

        #endregion
    }
}
