/*
 * Warns when any basin associated with a manhole has a valid start water level below the manhole's
 * bottom level. The constructor ties bottom level and bottom status together so that validating
 * either one also gathers the other, and Init registers the validator for both fields on manhole
 * objects. Validate collects those two values and checks nothing unless the status is determined
 * and the level is valid. It then walks the associated basins and returns a warning for the first
 * lower one, otherwise null.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provide validation that shows a warning if an associated basin's start water level is below the manhole bottom level
    /// </summary>
    public sealed class HEValidatorManholeBottomAboveBasinStartLevel : FogSingleGroupValidator
    {
        public HEValidatorManholeBottomAboveBasinStartLevel(ICalveNia project) : base(project)
        {
            // Each field names the other as a dependency, so CollectAdditionalObjectsForValidation
            // can supply both values whichever of the two is being edited.
            AddDependencyForValidation(StructureConstants.Manholes.BOTTOM_LEVEL, StructureConstants.Manholes.BOTTOM_STATUS);
            AddDependencyForValidation(StructureConstants.Manholes.BOTTOM_STATUS, StructureConstants.Manholes.BOTTOM_LEVEL);
        }

        #region overrids

        protected override void Init()
        {
            base.Init();

            DeclareCanValidate(StructureConstants.Manholes.ELEMENT_NAME,
                StructureConstants.Manholes.BOTTOM_LEVEL,
                StructureConstants.Manholes.BOTTOM_STATUS);
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value, additionalValues);
            double bottomShaft = additionalValues.GetDouble(StructureConstants.Manholes.BOTTOM_LEVEL);
            short bottomStatus = additionalValues.GetShort(StructureConstants.Manholes.BOTTOM_STATUS);
            // With an undetermined status or an invalid bottom level there is nothing to compare
            // against, so no basin is read.
            if (FogBaseValidator.IsStatusDetermined(bottomStatus) && FogBaseValidator.IsLevelValid(bottomShaft))
            {
                var basins = sender.GetAssociatedObjects(HeStructureConstants.Basins.ELEMENT_NAME);
                if (FogBaseValidator.IsListNotEmpty(basins as System.Collections.IList))
                {
                    foreach (IFogObject basin in basins)
                    {
                        double basinLevel = FogValuesConverter.ToDouble(basin.GetValue(HeStructureConstants.Basins.START_WATER_LEVEL));
                        // Basins without a valid start level are ignored. Example: bottom 12.5 and
                        // basin start 12.0 gives a warning; a start of 12.5 or higher does not,
                        // since equal levels pass.
                        if (FogBaseValidator.IsLevelValid(basinLevel) && basinLevel < bottomShaft)
                        {
                            return new FOGValidationResult(Resources.WARNING_BASIN_INITIAL_WATER_LEVEL_BELOW_MANHOLE, false,
                                                        FogValidationResultTypes.Warning, propertyName, value, sender);
                        }
                    }
                }
            }
            // Null means the edit raises no finding.
            return null;
        }

        #endregion
    }
}
