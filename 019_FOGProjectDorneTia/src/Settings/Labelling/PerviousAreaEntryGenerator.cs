/*
 * Produces a label entry that combines a total-area field and an impervious-area field into one
 * PerviousByImperviousAreaLabelExpression.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class PerviousAreaEntryGenerator : LabellingEntryGenerator
    {
        public PerviousAreaEntryGenerator(string caption, string totalAreaFieldName,string imperviousAreaFieldName)
            : base(caption)
        {
            TotalAreaFieldName = totalAreaFieldName;
            ImperviousAreaFieldName = imperviousAreaFieldName;
        }

        public string TotalAreaFieldName { get; set; }

        public string ImperviousAreaFieldName { get; set; }

        public int Precision { get; set; }

        public override bool IsImmutableValue
        {
            get { return true; }
        }

        /// <summary>
        /// Builds a new expression on each call, with alias &lt;Caption&gt; and the current
        /// Precision, which is 0 unless assigned.
        /// </summary>
        public override ILabelExpression MakeExpression()
        {
            return new PerviousByImperviousAreaLabelExpression(TotalAreaFieldName, ImperviousAreaFieldName, string.Format(@"<{0}>", Caption))
            {
                Precision = Precision
            };
        }
    }
}
