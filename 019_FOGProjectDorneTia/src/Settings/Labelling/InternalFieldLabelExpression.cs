/*
 * Field-based label expressions that keep their field name in an IFieldNameProvider. Two of them
 * store an internal field name that InternalFieldNameProvider resolves for each element; one
 * stores a database field name that DatabaseFieldNameProvider passes through unchanged. Each
 * exposes the stored name through its interface's property, which reads and writes the provider's
 * FieldIdentifier. Each also has a protected parameterless constructor for deserialization that
 * installs the matching provider.
 */
using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Represents an internal field from a hystem database.
    /// </summary>
    public class InternalFieldLabelExpression : SingleFieldLabelExpression, IInternalFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected InternalFieldLabelExpression()
        {
            // This path passes no provider to the base, so one is installed here for the
            // InternalFieldName accessors to read and write through.
            FieldNameProvider = new InternalFieldNameProvider();
        }

        /// <summary>
        /// The alias is wrapped in angle brackets before it reaches the base, so "Area" becomes
        /// "&lt;Area&gt;"; the numeric variants below pass the alias unchanged.
        /// </summary>
        public InternalFieldLabelExpression(string internalFieldName, string fieldAliasName) :
            base(new InternalFieldNameProvider(), string.Format("<{0}>", fieldAliasName))
        {
            // Goes through the property, which stores the name in the provider the base received.
            InternalFieldName = internalFieldName;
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

    /// <summary>
    /// Numeric-with-units variant of the same internal-name scheme, sharing its provider-backed
    /// property.
    /// </summary>
    public class InternalNumericFieldWithUnitsExpression : NumericFieldWithUnitsExpression,
                                                           IInternalFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected InternalNumericFieldWithUnitsExpression()
        {
            FieldNameProvider = new InternalFieldNameProvider();
        }

        public InternalNumericFieldWithUnitsExpression(string internalFieldName, string fieldAliasName) :
            base(new InternalFieldNameProvider(), fieldAliasName) 
        {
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

    /// <summary>
    /// Counterpart that keeps a raw database field name, returned as is whatever the element's
    /// layer is or joins.
    /// </summary>
    public class DatabaseNumericFieldWithUnitsExpression : NumericFieldWithUnitsExpression,
                                                           IDatabaseFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected DatabaseNumericFieldWithUnitsExpression()
        {
            FieldNameProvider = new DatabaseFieldNameProvider();
        }

        public DatabaseNumericFieldWithUnitsExpression(string databaseFieldName, string fieldAliasName) :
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
