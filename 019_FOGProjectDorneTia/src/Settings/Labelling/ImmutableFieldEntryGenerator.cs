/*
 * Wraps a prebuilt label expression as an entry generator. When the expression supports an alias,
 * the constructor sets the alias to the caption in angle brackets; for example, caption Area gives
 * <Area>.
 */
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class ImmutableFieldEntryGenerator : LabellingEntryGenerator
    {
        public ImmutableFieldEntryGenerator(string caption, ILabelExpression expression)
            : base(caption)
        {
            m_immutableExpression = expression;
            if (m_immutableExpression is IAliasLabelExpression)
            {
                ((IAliasLabelExpression)m_immutableExpression).AliasName = string.Format(@"<{0}>", caption);
            }
        }

        private ILabelExpression m_immutableExpression;

        /// <summary>
        /// Returns the same instance on every call, not a copy.
        /// </summary>
        public override ILabelExpression MakeExpression()
        {
            return m_immutableExpression;
        }

        public override bool IsImmutableValue
        {
            get { return true; }
        }
    }
}
