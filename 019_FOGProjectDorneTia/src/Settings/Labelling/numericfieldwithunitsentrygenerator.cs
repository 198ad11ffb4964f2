/*
 * Entry generator for a numeric field shown with units. Each MakeExpression call builds a new
 * InternalNumericFieldWithUnitsExpression from the current precision and units, and passes
 * CustomVariableName on as PreparatoryVariableName.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class NumericFieldWithUnitsEntryGenerator : PresetFieldEntryGenerator
    {
        public NumericFieldWithUnitsEntryGenerator(string caption, string fieldName)
            : base(caption, fieldName)
        {
        }

        public virtual string Units { get; set; }

        /// <summary>
        /// 0 unless set.
        /// </summary>
        public int Precision { get; set; }

        public string CustomVariableName { get; set; }

        public override ILabelExpression MakeExpression()
        {
            return new InternalNumericFieldWithUnitsExpression(FieldName, Caption)
            {
                Precision = Precision,
                Units = Units,
                PreparatoryVariableName = CustomVariableName

            };
        }
    }
}
