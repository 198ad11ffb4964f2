#region Using Directives

using FOG.Common;
using FOG.Interfaces;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validation result :
    ///     - return Valid if there is no difference    between manhole top & pipe top.
    ///     - return No Decision if manhole top level is not available  or there is no associated manhole 
    ///     - return Valid if  manhole top  is higher. If  pipe turns out to be higher than manhole warning is sent
    /// </summary>
    public class HEValidatorManholeTopBelowPipeTop : HEValidatorManholeLevelWithPipe
    {
        #region Implementation of IFOgValidator

        public HEValidatorManholeTopBelowPipeTop(ICalveNia project) : base(project)
        {
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(
                                    StructureConstants.Manholes.ELEMENT_NAME,
                                    new[]
                                        {
                                            StructureConstants.Manholes.TOP_LEVEL,
                                            StructureConstants.Manholes.TOP_STATUS
                                        });

            // The top level and status of the manhole are compared with the pipe top, derived
            // below.
            m_manholeLevelField = StructureConstants.Manholes.TOP_LEVEL;
            m_manholeLevelStatusField = StructureConstants.Manholes.TOP_STATUS;
            m_errorMessage = Resources.WARNING_MANHOLE_TOP_BELOW_PIPE_TOP;
        }

        protected override bool ValidateLevels(double manholeTopLevel, double pipeTopLevel)
        {
            // Equal levels pass. The manhole top must not lie below the pipe top.
            return manholeTopLevel >= pipeTopLevel;
        }

        /// <summary>
        /// The pipe top is taken as the stored level plus the diameter. For example, a level of
        /// 10.0 with a diameter of 0.3 gives 10.3, compared against the manhole top.
        /// </summary>
        protected override double ModifyPipeLevel(IFogObject values, double level)
        {
            return level + FogValuesConverter.ToDouble(values.GetValue(StructureConstants.Pipes.DIAMETER));
        }
        #endregion
    }
}
