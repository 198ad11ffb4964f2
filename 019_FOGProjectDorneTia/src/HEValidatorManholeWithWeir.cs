/*
 * Abstract manhole-to-weir check. Derived classes must set the status, level and foreign-key field
 * names and the weir validator, because none of them is assigned here. Validate reads the status
 * and level through those names and walks the weirs reached through the Pipe.Weir association.
 * Each weir whose foreign key equals the manhole ID goes to the weir validator with the manhole
 * values. The first non-OK result is retargeted to the manhole and returned; otherwise the result
 * is null.
 */
using System.Collections;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validates Manhole that when some properties changed, all associated Weir that has determined State should be checked .
    /// Validation passes when level of Weir lower than level of Manhole.
    /// 
    /// For this validation to work, fogObject's prior values should be provided with values from Manhole  
    /// </summary>
    public abstract class HEValidatorManholeWithWeir : FogSingleGroupValidator
    {
        /// <summary>
        /// These names choose which manhole fields are read and which Pipe.Manhole keys carry them
        /// to the weir validator.
        /// </summary>
        protected string m_levelFieldName;
        protected string m_statusFieldName;
        protected string m_weirForeignKeyField;
        /// <summary>
        /// Validate calls this without a null check, so a derived class must assign it first.
        /// </summary>
        protected FogSingleGroupValidator m_weirValidator;

        public HEValidatorManholeWithWeir(ICalveNia project) : base(project)
        {
        }

        protected override void Init()
        {
            base.Init();
            DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.TOP_LEVEL, StructureConstants.Manholes.TOP_STATUS);
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value, additionalValues);

            short topStatus = additionalValues.GetShort(m_statusFieldName);
            double topLevel = additionalValues.GetDouble(m_levelFieldName);

            if (FogBaseValidator.IsStatusDetermined(topStatus) && FogBaseValidator.IsLevelValid(topLevel))
            {
                // The association name is a literal, not built with GetQualifiedName.
                var connectedObjects = sender.GetAssociatedObjects("Pipe.Weir");

                if (FogBaseValidator.IsListNotEmpty(connectedObjects as IList))
                {
                    IFOGValuesDictionary propertiesBag = new FOGValuesDictionary(
                                GetQualifiedName(
                                    StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME,
                                    m_statusFieldName),
                                topStatus,
                                GetQualifiedName(
                                    StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Manholes.ELEMENT_NAME,
                                    m_levelFieldName),
                                topLevel);

                    foreach (var associatedObject in connectedObjects)
                    {
                        // The static object.Equals compares the stored key with the ID without a
                        // cast, so a null or non-string key does not match and does not throw.
                        if (Equals(associatedObject.GetValue(m_weirForeignKeyField), sender.ID))
                        {
                            // The property name is prefixed with the literal "Pipe.Manhole." so
                            // that it lines up with the keys in the values bag.
                            var validationResult = m_weirValidator.Validate(associatedObject,
                                                                            "Pipe.Manhole." + propertyName, value, propertiesBag);
                            if (validationResult != null &&
                                validationResult.ValidationResultType != FogValidationResultTypes.OK)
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
            return null;
        }
    }
}
