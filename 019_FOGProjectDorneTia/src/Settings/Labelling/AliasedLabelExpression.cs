/*
 * Adds a user-visible alias to a label expression. ToString shows only the alias in square
 * brackets, replacing the concatenation of contained expressions from LabelExpression, and Assign
 * copies the alias before delegating the rest of the copy to the base class.
 */
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class AliasedLabelExpression : LabelExpression, IAliasLabelExpression
    {
        protected AliasedLabelExpression() { }

        protected AliasedLabelExpression(string alias)
        {
            AliasName = alias;
        }

        [UserSettingDescriptionProperty]
        public string AliasName { get; set; }

        public override string ToString()
        {
            // An alias of Ab renders as [Ab]; a null alias renders as [] because string.Format
            // writes null as empty text.
            return string.Format("[{0}]", AliasName);
        }

        public override void Assign(IFogClone originalLabelExpression)
        {
            AliasName = ((AliasedLabelExpression) originalLabelExpression).AliasName;
            base.Assign(originalLabelExpression);
        }
    }
}
