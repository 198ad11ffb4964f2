/*
 * Two formatted-numeric label expressions that differ only in how the field name is resolved. One
 * stores an internal field name, which InternalFieldNameProvider resolves for each element; the
 * other stores a database field name, which DatabaseFieldNameProvider returns unchanged. Each
 * keeps the name in its provider's FieldIdentifier and exposes it through the property its
 * interface expects, so the property and the provider cannot disagree.
 */
using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class FormattedNumericInternalFieldExpression : FormattedNumericFieldExpression,
                                                            IInternalFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected FormattedNumericInternalFieldExpression()
        {
            // Set here because this constructor passes no provider to the base, and
            // InternalFieldName reads and writes through the provider.
            FieldNameProvider = new InternalFieldNameProvider();
        }

        public FormattedNumericInternalFieldExpression(string internalFieldName, string fieldAliasName) :
            base(new InternalFieldNameProvider(), fieldAliasName) 
        {
            // The base receives a fresh provider with no identifier; the name is written into that
            // same provider afterwards.
            FieldNameProvider.FieldIdentifier = internalFieldName;
        }

        #region IInternalFieldLabelExpression Members

        /// <summary>
        /// See <see cref="IInternalFieldLabelExpression.InternalFieldName"/>
        /// </summary>
        [UserSettingDescriptionProperty]
        public string InternalFieldName
        {
            get { return FieldNameProvider.FieldIdentifier; }
            set { FieldNameProvider.FieldIdentifier = value; }
        } 
        #endregion
    }

    public class FormattedNumericDatabaseFieldExpression : FormattedNumericFieldExpression,
                                                            IDatabaseFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected FormattedNumericDatabaseFieldExpression()
        {
            // Installs the pass-through provider, which FieldName reads and writes, since this
            // path gives the base none.
            FieldNameProvider = new DatabaseFieldNameProvider();
        }

        public FormattedNumericDatabaseFieldExpression(string databaseFieldName, string fieldAliasName) :
            base(new DatabaseFieldNameProvider(), fieldAliasName) 
        {
            FieldNameProvider.FieldIdentifier = databaseFieldName;
        }

        #region IDatabaseFieldLabelExpression Members

        /// <summary>
        /// See <see cref="IDatabaseFieldLabelExpression.FieldName"/>
        /// </summary>
        [UserSettingDescriptionProperty]
        public string FieldName
        {
            get { return FieldNameProvider.FieldIdentifier; }
            set { FieldNameProvider.FieldIdentifier = value; }
        } 
        #endregion
    }
}
