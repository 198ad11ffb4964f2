/*
 * Base for warnings that compare a manhole level with the level of each pipe end attached to that
 * manhole. A subclass sets the three protected fields in its Init, supplies ValidateLevels, and
 * may override ModifyPipeLevel to adjust a pipe level before the comparison. StructureChecker has
 * to be assigned before Validate runs, and pipes it reports as having a structure are skipped. For
 * every other associated pipe, the end whose manhole id equals this manhole's id is compared, and
 * the first failing end produces a warning.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides warnings for levels of manhole and pipes which have wrong connections.
    /// </summary>
    public abstract class HEValidatorManholeLevelWithPipe : FogSingleGroupValidator
    {
        /// <summary>
        /// Field names and message text set by the subclass; Validate reads the level and status
        /// under these names and reports m_errorMessage on failure.
        /// </summary>
        protected string m_manholeLevelField;
        protected string m_manholeLevelStatusField;
        protected string m_errorMessage;

        /// <summary>
        /// Validate throws InvalidOperationException while this is null, even for a manhole with no
        /// pipes.
        /// </summary>
        public IHasStructureChecker StructureChecker { get; set; }

        /// <summary>
        /// Returns true when the manhole level and the possibly modified pipe level are acceptable
        /// together; false makes Validate return the warning.
        /// </summary>
        protected abstract bool ValidateLevels(double manholeLevel, double pipeLevel);

        public HEValidatorManholeLevelWithPipe(ICalveNia project)
            : base(project)
        {
            AddDependencyForValidation(m_manholeLevelField, m_manholeLevelStatusField);
            AddDependencyForValidation(m_manholeLevelStatusField, m_manholeLevelField);
        }

        #region FogDependencyBasedObjectValidator Members

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            if (StructureChecker == null)
            {
                throw new System.InvalidOperationException("Structure checker is not specified");
            }
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value, additionalValues);
            double manholeLevel = additionalValues.GetDouble(m_manholeLevelField);
            short manholeLevelStatus = additionalValues.GetShort(m_manholeLevelStatusField);
            if (FogBaseValidator.IsLevelValid(manholeLevel) && FogBaseValidator.IsStatusDetermined(manholeLevelStatus))
            {
                var manholeId = sender.GetValue(StructureConstants.Manholes.MANHOLE_ID) as string;
                // Pipe ends are matched by manhole id, so a manhole with a null or empty id is not
                // checked against any pipe.
                if (!string.IsNullOrEmpty(manholeId))
                {
                    var pipes = sender.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
                    foreach (IFogObject pipe in pipes)
                    {
                        if (IsPipeStructure(pipe))
                            continue;

                        double pipeLevel;
                        short pipeStatus;
                        // The from end is tested first, so a pipe whose from and to ids both equal
                        // this manhole's id is compared by its from level only.
                        if (manholeId == (string)pipe.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID))
                        {
                            pipeLevel = FogValuesConverter.ToDouble(pipe.GetValue(StructureConstants.Pipes.FROM_LEVEL));
                            pipeStatus = FogValuesConverter.ToShort(pipe.GetValue(StructureConstants.Pipes.FROM_STATUS));
                        }
                        else if (manholeId == (string)pipe.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID))
                        {
                            pipeLevel = FogValuesConverter.ToDouble(pipe.GetValue(StructureConstants.Pipes.TO_LEVEL));
                            pipeStatus = FogValuesConverter.ToShort(pipe.GetValue(StructureConstants.Pipes.TO_STATUS));
                        }
                        else
                        {
                            // An associated pipe whose ids name neither end as this manhole is
                            // skipped.
                            continue;
                        }
                        // Pipe ends with an invalid level or an undetermined status are not
                        // compared.
                        if (FogBaseValidator.IsLevelValid(pipeLevel) && FogBaseValidator.IsStatusDetermined(pipeStatus)
                            && !ValidateLevels(manholeLevel, ModifyPipeLevel(pipe, pipeLevel)))
                        {
                            return new FOGValidationResult(m_errorMessage, false, FogValidationResultTypes.Warning,
                                                  propertyName, value, sender);
                        }
                    }
                }
            }
            return null;
        }

        private bool IsPipeStructure(IFogObject pipe)
        {
            return StructureChecker.HasStructure(pipe);
        }

        /// <summary>
        /// Default leaves the level unchanged.
        /// </summary>
        protected virtual double ModifyPipeLevel(IFogObject pipe, double level)
        {
            return level;
        }
        #endregion
    }
}
