/*
 * A single-field label expression whose field is identified by a database field name held in a
 * DatabaseFieldNameProvider. FieldName reads and writes that provider's FieldIdentifier instead of
 * keeping its own copy.
 */
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    internal class FieldLabelExpression : SingleFieldLabelExpression, IDatabaseFieldLabelExpression
    {
        /// <summary>
        /// Clone builds instances through this non-public constructor, so the provider must already
        /// exist here.
        /// </summary>
        protected FieldLabelExpression()
        {
            FieldNameProvider = new DatabaseFieldNameProvider();
        }

        public FieldLabelExpression(string fieldName, string aliasName)
            : base(new DatabaseFieldNameProvider(), aliasName)
        {
            FieldName = fieldName;
        }

        [UserSettingDescriptionProperty]
        public string FieldName
        {
            get { return FieldNameProvider.FieldIdentifier; }
            set { FieldNameProvider.FieldIdentifier = value; }
        }
    }
}
