/*
 * Narrows the id-indexed collection to the rows of one subtype. Each new row is stamped with the
 * bound subtype value, and each non-empty standard query gets a subtype condition in front of it.
 * BindToSubtype must be called before rows are registered or queries are built, because both read
 * the bound field name and value. Collections made through MakeNewCollection carry the same
 * binding.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.Objects.Row;

namespace FOG.Project
{
    public class FogUniqueSubtypeIdRowProviderCollection<T> : FogUniqueIdRowProviderCollection<T>
        where T : IFogRowProvider
    {
        public FogUniqueSubtypeIdRowProviderCollection(IFogElement element) : base(element)
        {
        }

        public string SubtypeFieldName { get; private set; }
        public object SubtypeFieldValue { get; private set; }

        public void BindToSubtype(string fieldName, object value)
        {
            // Clearing first drops providers loaded under an earlier binding, so the collection
            // never mixes subtypes.
            Clear();
            SubtypeFieldName = fieldName;
            SubtypeFieldValue = value;
        }

        protected override void RegisterNewRowAction(T rowProvider)
        {
            base.RegisterNewRowAction(rowProvider);
            // This runs after base registration, so the row is already indexed by id when its
            // subtype field is set.
            rowProvider.Row[SubtypeFieldName] = SubtypeFieldValue;
        }

        private string GetSubtypeWhereClause()
        {
            // Building a query before BindToSubtype fails here with InvalidOperationException.
            if ((string.IsNullOrEmpty(SubtypeFieldName))
                || (SubtypeFieldValue == null))
            {
                throw new InvalidOperationException("Subtype is not properly specified");
            }

            //there is no need to check if subtype is assigned; it will always be applied in the NEW instance

            var subtypeField = Element.Fields.FindESRIField(SubtypeFieldName);
            var isText = subtypeField.Type == esriFieldType.esriFieldTypeString;
            // convert to int32 in order to make them not wrapped in quotation marks as I found it works well in Access DB
            var subTypeValue = SubtypeFieldValue;
            // An enum value is converted to its underlying integral type so it formats as a
            // number: a member with value 2 prints as 2 rather than as its name.
            if (SubtypeFieldValue.GetType().IsEnum)
            {
                var valType = Enum.GetUnderlyingType(SubtypeFieldValue.GetType());
                subTypeValue = Convert.ChangeType(subTypeValue, valType);
            }
            if (!isText)
            {
                // Numeric fields get the bare value, so a field KIND bound to 3 gives KIND = 3;
                // text fields get the value in single quotes, as KIND = '3'.
                return string.Format("{0} = {1}", Element.Fields.FindESRIName(SubtypeFieldName), subTypeValue);
            }
            else
            {
                return string.Format("{0} = '{1}'", Element.Fields.FindESRIName(SubtypeFieldName), subTypeValue);
            }
        }

        protected override string CreateStandardWhereClause()
        {
            var whereClause = base.CreateStandardWhereClause();
            // When the base builds no clause, none is returned, so no subtype condition is applied
            // either.
            if (string.IsNullOrEmpty(whereClause))
            {
                return null;
            }
            var subtypeClause = GetSubtypeWhereClause();
            // Both parts are parenthesised so an OR inside the base clause stays grouped, as in
            // (KIND = 3) AND (a OR b).
            return string.Format("({0}) AND ({1})", subtypeClause, whereClause);
        }

        protected override IFogRowProviderCollection<T> MakeNewCollection()
        {
            var result = new FogUniqueSubtypeIdRowProviderCollection<T>(Element);
            // Passes the binding on; BindToSubtype also clears the new collection, which starts
            // empty anyway.
            result.BindToSubtype(SubtypeFieldName, SubtypeFieldValue);
            return result;
        }
    }
}
