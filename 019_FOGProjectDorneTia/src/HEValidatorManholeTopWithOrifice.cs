/*
 * Checks a manhole's top level and top status against the orifices reached through the
 * Pipe.Orifice association by passing each orifice that starts at this manhole to an orifice
 * validator, together with the manhole's current values. Validate first fills in missing values
 * and acts only when the status is determined and the level valid. The first non-OK orifice result
 * is retargeted to the manhole and returned; otherwise the result is null. The orifice validator
 * field is assigned only in Init, so Init must run before Validate.
 */
using System.Collections;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Validation;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validates Manhole that when some properties changed, all associated Orifice that has determined State should be checked .
    /// Validation passes when level of Orifice lower than level of Manhole.
    /// 
    /// For this validation to work, fogObject's prior values should be provided with values from Manhole  
    /// </summary>
    public sealed class HEValidatorManholeTopWithOrifice : FogSingleGroupValidator
    {
        private HEValidatorOrificeBottomLineAboveUpperManhole m_orificeValidator;

        public HEValidatorManholeTopWithOrifice(ICalveNia project)
            : base(project)
        {
            AddDependencyForValidation(StructureConstants.Manholes.TOP_STATUS,
                                       StructureConstants.Manholes.TOP_LEVEL);

            AddDependencyForValidation(StructureConstants.Manholes.TOP_LEVEL,
                                       StructureConstants.Manholes.TOP_STATUS);
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.TOP_LEVEL, StructureConstants.Manholes.TOP_STATUS);
            // Shares this validator's project, so the orifice check sees the same data as the
            // manhole check.
            m_orificeValidator = new HEValidatorOrificeBottomLineAboveUpperManhole(m_project);
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value,
                                                      IFOGValuesDictionary additionalValues)
        {
            // Fills in the values not passed by the caller, so both top status and top level can
            // be read even when only one of them changed.
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value,
                                                                               additionalValues);

            short topStatus = additionalValues.GetShort(StructureConstants.Manholes.TOP_STATUS);
            double topLevel = additionalValues.GetDouble(StructureConstants.Manholes.TOP_LEVEL);

            if (FogBaseValidator.IsStatusDetermined(topStatus) && FogBaseValidator.IsLevelValid(topLevel))
            {
                var connectedObjects = sender.GetAssociatedObjects(
                    GetQualifiedName(StructureConstants.Pipes.ELEMENT_NAME, HeStructureConstants.Orifices.ELEMENT_NAME));
                if (FogBaseValidator.IsListNotEmpty(connectedObjects as IList))
                {
                    // The values go in under Pipe.Manhole-qualified keys; when these match the
                    // keys the orifice validator builds, it skips its own upstream-manhole lookup
                    // and uses the values being edited instead of the stored ones.
                    IFOGValuesDictionary propertiesBag = new FOGValuesDictionary(
                                GetQualifiedName(
                                    StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME,
                                    StructureConstants.Manholes.TOP_STATUS),
                                topStatus,
                                GetQualifiedName(
                                    StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME,
                                    StructureConstants.Manholes.TOP_LEVEL),
                                topLevel);

                    foreach (var associatedObject in connectedObjects)
                    { 
                        // Only orifices whose from-manhole ID equals this manhole's ID are
                        // checked; orifices attached to other manholes are skipped. The cast
                        // throws if the stored value is not a string.
                        if(sender.ID == (string)associatedObject.GetValue(HeStructureConstants.Orifices.FROM_MANHOLE_ID))
                        {
                            // The property name is passed qualified, matching the dependency keys
                            // the orifice validator registers for the manhole's top fields.
                            var validationResult = m_orificeValidator.Validate(associatedObject,
                                                                               GetQualifiedName(
                                                                                   StructureConstants.Pipes.ELEMENT_NAME,
                                                                                   StructureConstants.Manholes.ELEMENT_NAME,
                                                                                   propertyName), value,
                                                                               propertiesBag);
                            // A null or OK result counts as a pass. The first failing orifice ends
                            // the loop, and its result is rewritten to name the manhole and the
                            // edited property, so the caller reports the manhole rather than the
                            // orifice.
                            if (validationResult != null && validationResult.ValidationResultType != FogValidationResultTypes.OK)
                            {
                                validationResult.PropertyName = propertyName;
                                validationResult.Caption = FOGValidationResult.CreateCaptionFrom(sender);
                                validationResult.FogObject = sender;
                                return validationResult;
                            }
                        }
                    }

                    
                }
            }
            // Reached when the status is undetermined, the level is invalid, there are no
            // orifices, or every matching orifice passed.
            return null;
        }

      

    }
}
