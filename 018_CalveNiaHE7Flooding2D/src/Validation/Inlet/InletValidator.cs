/*
 * Checks edits to three inlet fields. It returns an error result for a bad value and null when the
 * value is acceptable.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Validation;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using System;
using System.Linq;

namespace CalveNia.HE7Flooding2D.Validation.Inlet
{
    class InletValidator : FogObjectValidator
    {
        public InletValidator(ICalveNia project)
            : base(project)
        {
            // Registers the inlet element and the three field names this validator handles, then
            // calls Init.
            DeclareCanValidate(Flooding2DStructureConstants.Inlets.ELEMENT_NAME, new string []{Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER, Flooding2DStructureConstants.Inlets.SURFACE_AREA, Flooding2DStructureConstants.Inlets.NAME} );
            Init();
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            if (sender == null)
                return null;

            // Only the three declared properties are checked. Any other propertyName falls through
            // to the final null.
            if (propertyName == Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER)
            {
                double capacity = FogValuesConverter.ToDouble(value, 0);
                // Zero is allowed here and only negative values fail. For example, -0.5 gives an
                // error and 0 does not.
                if (capacity < 0)
                {
                    return new FOGValidationResult(Resources.INFLOW_CAPACITY_MUST_BE_POSITIVE_OR_ZERO, false, FogValidationResultTypes.ERROR, propertyName, value, sender);
                }
            }
            else if (propertyName == Flooding2DStructureConstants.Inlets.SURFACE_AREA)
            {
                double slope = FogValuesConverter.ToDouble(value, 1);
                // Surface area must be strictly positive, so 0 is rejected here even though it
                // passes the capacity check above.
                if (slope <= 0)
                {
                    return new FOGValidationResult(Resources.SURFACE_AREA_MUST_BE_POSITIVE, false, FogValidationResultTypes.ERROR, propertyName, value, sender);
                }
            }
            else if (propertyName == Flooding2DStructureConstants.Inlets.NAME)
            {
                // A value that is not a string, or is null, skips the name check and passes.
                var name = value as string;
                // Only the space character is tested, so tabs and other whitespace pass.
                if(name != null && name.Contains(" "))
                {
                    return new FOGValidationResult(Resources.ERROR_NAME_OF_2D_COUPLING_ELEMENT_MUST_NOT_CONTAIN_SPACES, false, FogValidationResultTypes.ERROR, propertyName, value, sender);
                }
            }
            return null;
        }
    }
}
