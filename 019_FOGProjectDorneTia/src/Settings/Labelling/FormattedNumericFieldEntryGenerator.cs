/*
 * Builds formatted numeric label entries. On top of the base generator's field, caption,
 * precision, units and variable name, it carries a digit-grouping flag and a leading-digit flag
 * into each new FormattedNumericInternalFieldExpression.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class FormattedNumericFieldEntryGenerator : NumericFieldWithUnitsEntryGenerator
    {
        public FormattedNumericFieldEntryGenerator(string caption, string fieldName)
            : base(caption, fieldName)
        { }

        public bool IncludeLeadingDigit { get; set; }

        public bool GroupDigits { get; set; }

        /// <summary>
        /// Each call returns a new expression. Both flags are false unless they are set.
        /// </summary>
        public override ILabelExpression MakeExpression()
        {
            return new FormattedNumericInternalFieldExpression(this.FieldName, this.Caption)
            {
                GroupDigits = GroupDigits,
                IncludeLeadingDigit = IncludeLeadingDigit,
                Precision = Precision,
                PreparatoryVariableName = CustomVariableName,
                Units = Units
            };
        }
    }
}
