/*
 * Limits a plain row provider collection, which has no id index, to one subtype. BindToSubtype
 * clears the collection and stores the subtype field and value, new rows are stamped with that
 * value, and each non-empty standard where clause gets a subtype condition in front. The binding
 * must be set before rows are registered or queries are built, and MakeNewCollection passes it to
 * the collections it creates.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    public class SimpleSubtypeRowProviderCollection<T> : SimpleRowProviderCollection<T> where T : IFogRowProvider
    {
        public SimpleSubtypeRowProviderCollection(IFogElement element) : base(element)
        {
        }

        public string SubtypeFieldName { get; private set; }
        public object SubtypeFieldValue { get; private set; }

        public void BindToSubtype(string fieldName, object value)
        {
            // Clears before rebinding so providers of the previous subtype do not stay in the
            // collection.
            Clear();
            SubtypeFieldName = fieldName;
            SubtypeFieldValue = value;
        }

        protected override void RegisterNewRowAction(T rowProvider)
        {
            base.RegisterNewRowAction(rowProvider);
            // This runs after base registration, so every registered row carries the bound subtype
            // value.
            rowProvider.Row[SubtypeFieldName] = SubtypeFieldValue;
        }

        private string GetSubtypeWhereClause()
        {
            // Building a query before BindToSubtype throws InvalidOperationException.
            if ((string.IsNullOrEmpty(SubtypeFieldName))
                || (SubtypeFieldValue == null))
            {
                throw new InvalidOperationException("Subtype is not properly specified");
            }

            //there is no need to check if subtype is assigned; it will always be applied in the NEW instance

            var subtypeField = Element.Fields.FindESRIField(SubtypeFieldName);
            var isText = subtypeField.Type == esriFieldType.esriFieldTypeString;
            var subTypeValue = SubtypeFieldValue; // convert to int32 in order to make them not wrapped in quotation marks as I found it works well in Access DB
            // Enum values are reduced to their underlying number, so a member with value 4 appears
            // as 4 and not as its name.
            if (SubtypeFieldValue.GetType().IsEnum)
            {
                var valType = Enum.GetUnderlyingType(SubtypeFieldValue.GetType());
                subTypeValue = Convert.ChangeType(subTypeValue, valType);
            }
            if (!isText)
            {
                // Numeric fields compare to the bare value and text fields to the value in single
                // quotes, giving KIND = 4 or KIND = '4'.
                return string.Format("{0} = {1}", Element.Fields.FindESRIName(SubtypeFieldName), subTypeValue.ToString());
            }
            else
            {
                return string.Format("{0} = '{1}'", Element.Fields.FindESRIName(SubtypeFieldName), subTypeValue.ToString());
            }
        }

        protected override string CreateStandardWhereClause()
        {
            var whereClause = base.CreateStandardWhereClause();
            // No base clause means no clause at all, so the subtype condition is only added to an
            // existing one.
            if (string.IsNullOrEmpty(whereClause))
            {
                return null;
            }
            var subtypeClause = GetSubtypeWhereClause();
            // The result has the form (KIND = 4) AND (base clause); the parentheses keep any OR in
            // the base clause inside its own group.
            return string.Format("({0}) AND ({1})", subtypeClause, whereClause);
        }

        protected override IFogRowProviderCollection<T> MakeNewCollection()
        {
            var result = new SimpleSubtypeRowProviderCollection<T>(Element);
            // The new collection starts empty and bound to the same subtype.
            result.BindToSubtype(SubtypeFieldName, SubtypeFieldValue);
            return result;
        }
    }
}
