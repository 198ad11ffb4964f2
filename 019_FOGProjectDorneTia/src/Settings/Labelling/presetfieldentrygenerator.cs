/*
 * Entry generator bound to one field name. Each MakeExpression call returns a new
 * InternalFieldLabelExpression for that field, captioned with the generator's caption, and
 * IsImmutableValue reports true.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class PresetFieldEntryGenerator : LabellingEntryGenerator, IPresetFieldEntryGenerator
    {
        public PresetFieldEntryGenerator(string caption, string fieldName)
            : base(caption)
        {
            FieldName = fieldName;
        }

        #region IPresetFieldEntryGenerator Members

        public string FieldName { get; set; }

        #endregion

        #region ILabellingEntryGenerator Members

        public override bool IsImmutableValue
        {
            get { return true; }
        }

        public override ILabelExpression MakeExpression()
        {
            return new InternalFieldLabelExpression(FieldName, Caption);
        }

        #endregion
    }
}
