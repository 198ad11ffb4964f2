/*
 * Base for warnings raised when a pipe's type is edited on an object that is also found among the
 * connection point objects. Init registers the validator for the pipe type field. ValidateObject
 * converts the new value to HeSewerType and asks the subclass, through
 * HasIncompatibleAssignedArea, whether an assigned area conflicts. It returns a warning if so, and
 * otherwise the base class result.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Validation.Pipe
{
    /// <summary>
    /// Provide validation for a pipe type change of a pipe in ConnectionPoints layer.
    /// If the new type is incompatible with an assigned area, warning message will be shown
    /// </summary>
    public abstract class HePipeTypeChangeValidator : FogCrossObjectGroupValidator
    {
        protected HePipeTypeChangeValidator(ICalveNia project) : base(project)
        {
        }

        /// <summary>
        /// Receives the pipe's ID and its new type; true makes ValidateObject return the warning.
        /// </summary>
        protected abstract bool HasIncompatibleAssignedArea(string connectionPointId, HeSewerType connectionPointType);

        #region overrids

        protected override void Init()
        {
            base.Init();

            DeclareCanValidate(StructureConstants.Pipes.ELEMENT_NAME,
                StructureConstants.Pipes.TYPE);
        }

        public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {
            // An unchanged value skips the area check.
            if (!CommonUtils.AreObjectsEqual(value, sender.GetStoredValue(propertyName)))
            {
                IFogElement element = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                //if element in ConnectionPoints layer
                IFogObject connectionPoint = element.FogObjectGroup.FindObjectAmongAlreadyRequested(sender.ID);
                if (connectionPoint != null)
                {
                    // StormWater is passed to ToEnum as the fallback type.
                    var newConnectionPointType = FogValuesConverter.ToEnum(value, HeSewerType.StormWater);

                    if (HasIncompatibleAssignedArea(sender.ID, newConnectionPointType))
                    {
                        var result = new FOGValidationResult(Resources.WARNING_PIPE_TYPE_IS_CHANGED, false, FogValidationResultTypes.Warning,
                                                      propertyName, value, sender);

                        return result;
                    }
                }
            }

            // Reached whenever no warning is raised, so the base class's own result is returned.
            return base.ValidateObject(sender, propertyName, value);
        }
        #endregion
    }
}
