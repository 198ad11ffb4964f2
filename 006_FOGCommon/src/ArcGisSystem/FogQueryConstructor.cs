/*
 * Builds SQL-style where-clause strings for ArcGIS query filters by formatting field names and
 * literal values into comparisons, IN lists, null tests and AND/OR/NOT combinations. Most
 * predicates come in two forms: one takes a geodatabase field name directly and validates it, and
 * the other takes an element plus an internal field name, resolves it with
 * element.Fields.FindESRIName and delegates to the first. CreateCommaSeparatedList is the shared
 * joiner behind every IN clause. And, Or and Not wrap each operand in parentheses so their results
 * can be nested. String literals are single-quoted with embedded quotes doubled, while numbers are
 * written without quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common.ArcGisSystem
{
    /// <summary>
    /// Helper that tries to enumerate most useful query constructions.
    /// Use it when inventing Query expressions.
    /// </summary>
    public static class FogQueryConstructor
    {
        /// <summary>
        /// Wraps the element so repeated predicates can be built without passing it to every call;
        /// the wrapper forwards to the element overloads below.
        /// </summary>
        public static FoqElementQueryConstructor ForElement( IFogDataLayerSet element )
        {
            return new FoqElementQueryConstructor(element);
        }

        /// <summary>
        /// A plain join with no spaces and no filtering: ("A","B") gives "A,B", and a null entry
        /// still leaves its comma, as in "A,,B".
        /// </summary>
        public static String MakeFieldsList(params String[] fieldNames)
        {
            return String.Join(",", fieldNames);
        }

        /// <summary>
        /// Builds a subfields list in a fixed order: the OID field name, then the shape field (only
        /// when the element is a feature class), then each internal name mapped to its geodatabase
        /// name. With addOid and addShape both true on a feature class and one name, the result is
        /// "&lt;oid&gt;,&lt;shape&gt;,&lt;mapped name&gt;". With both false, it is only the mapped
        /// names.
        /// </summary>
        public static String MakeFieldsList(this IFogDataLayerSet element, Boolean addOid, Boolean addShape, params String[] fogFieldNames)
        {
            String res = String.Empty;
            if (addOid)
            {
                res = element.ESRITable.OIDFieldName;
            }
            if (addShape && element.IsFeatureClass)
            {
                // The length check places a comma only between entries, so with addOid false the
                // list doesn't start with one.
                res = res + (res.Length == 0 ? String.Empty : ",") + element.ESRIFeatureClass.ShapeFieldName;
            }
            foreach (string name in fogFieldNames)
            {
                res = res + (res.Length == 0 ? String.Empty : ",") + element.Fields.FindESRIName(name);
            }
            return res;
        }

        /// <summary>
        /// Search cursor on the element's feature class or table, as FOGCursor.MakeSearchCursor.
        /// </summary>
        public static FOGCursor MakeSearchCursor(this IFogElement element, IQueryFilter queryFilter, Boolean recycling)
        {
            return FOGCursor.MakeSearchCursor(element, queryFilter, recycling);
        }

        /// <summary>
        /// Joins items into one comma-separated string, converting each with converter or, when
        /// converter is null, with Convert.ToString. For example, the items 1, 2, 3 unquoted give
        /// "1,2,3", and the strings "it's" and "b" quoted give "'it''s','b'".
        /// </summary>
        public static String CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, String> converter, Boolean quoted)
        {
            if (items != null)
            {
                var sb = new StringBuilder();
                foreach (T element in items)
                {
                    String asString = converter != null
                                          ? converter(element)
                                          : Convert.ToString(element);

                    // Items whose text is null or empty are dropped entirely, so they never add a
                    // separator either.
                    if (!String.IsNullOrEmpty(asString))
                    {
                        if (sb.Length > 0)
                        {
                            // A comma is appended only if the text so far doesn't already end in
                            // one, so an unquoted item "a," followed by "b" yields "a,b" rather
                            // than "a,,b".
                            if (!sb[sb.Length - 1].Equals(','))
                            {
                                sb.Append(",");
                            }
                        }
                        if (quoted)
                        {
                            // Doubling each single quote is how SQL embeds a quote inside a quoted
                            // literal.
                            sb.Append("'").Append(asString.Replace("'", "''")).Append("'");
                        }
                        else
                        {
                            sb.Append(asString);
                        }
                    }
                }
                return sb.ToString();
            }
            // A null sequence gives String.Empty, which the IN builders below turn into an
            // InvalidOperationException.
            return String.Empty;
        }
        /// <summary>
        /// These shorter overloads all end in the three-argument form; when no quoted flag is
        /// given, the items are left unquoted.
        /// </summary>
        public static String CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, String> converter)
        {
            return CreateCommaSeparatedList(items, converter, false);
        }

        public static String CreateCommaSeparatedList<T>(IEnumerable<T> items, Boolean quoted)
        {
            return CreateCommaSeparatedList(items, null, quoted);
        }
        public static String CreateCommaSeparatedList<T>(IEnumerable<T> items)
        {
            return CreateCommaSeparatedList(items, null);
        }

        /// <summary>
        /// Method creates the expression that checks that certain fieldName is one of specified values.
        /// Values are included in query string without quotes.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String FieldInList(String fieldName, IEnumerable<int> values)
        {
            // An empty name is rejected with ArgumentNullException, just like a null one.
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            var strInList = CreateCommaSeparatedList(values);
            // This is reached when values is null or has no items, so an "F IN ()" clause is never
            // returned from here.
            if (String.IsNullOrEmpty(strInList))
            {
                throw new InvalidOperationException("Attempt of searching with IN statement with empty value list");
            }
            // For "ID" and the values 3 and 7, the result is "ID IN (3,7)".
            return String.Format("{0} IN ({1})", fieldName, strInList );
        }

        /// <summary>
        /// Method creates the expression that checks that certain fieldName is one of specified values.
        /// Values are included in query string as comma separated sequence of quoted strings
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static String IdFieldInList(String fieldName, IEnumerable<String> ids)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // Quoted list: the ids "A" and "B'C" become 'A','B''C'. Null or empty ids are skipped,
            // and if every id is skipped, the empty-list exception below follows.
            var strInList = CreateCommaSeparatedList(ids, true);
            if (String.IsNullOrEmpty(strInList))
            {
                throw new InvalidOperationException("Attempt of searching with IN statement with empty value list");
            }
            return String.Format("{0} IN ({1})", fieldName, strInList);
        }

        public static String IdFieldInList(IFogDataLayerSet element, String internalFieldName, IEnumerable<String> ids)
        {
            // Resolves the internal name first, so the string overload's checks apply to the
            // resolved geodatabase name.
            return IdFieldInList(element.Fields.FindESRIName(internalFieldName), ids);
        }

        /// <summary>
        /// Method creates the expression that checks that certain fieldName is one of specified values.
        /// Values are included in query string without quotes.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="internalFieldName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String NumericFieldInList(IFogDataLayerSet element, string internalFieldName, IEnumerable<int> values)
        {
            return NumericFieldInList(element.Fields.FindESRIName(internalFieldName), values);
        }

        /// <summary>
        /// Method creates the expression that checks that certain fieldName is one of specified values.
        /// Values are included in query string without quotes.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String NumericFieldInList(String fieldName, IEnumerable<int> values)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            var strInList = CreateCommaSeparatedList(values);
            if (String.IsNullOrEmpty(strInList))
            {
                throw new InvalidOperationException("Attempt of searching with IN statement with empty value list");
            }
            // For "CODE" and the values 1 and 2, the clause is "CODE IN (1,2)".
            return String.Format("{0} IN ({1})", fieldName, strInList);
        }

        public static String OidInList(IFogDataLayerSet element, IEnumerable<int> oids)
        {
            return OidInList(element.ESRITable, oids);
        }

        public static String OidInList(ITable table, IEnumerable<int> oids)
        {
            var oidsStr = CreateCommaSeparatedList(oids);
            // Uses the table's own OID field name; for an OID field named OBJECTID and the oids 5
            // and 9, this yields "OBJECTID IN (5,9)".
            return String.Format("{0} IN ({1})", table.OIDFieldName, oidsStr); 
        }

        public static String QualifiedOidInList(IFogDataLayerSet element, IEnumerable<int> oids)
        {
            var oidsStr = CreateCommaSeparatedList(oids);
            // Takes the field name from element.Fields.QualifiedOIDFieldName instead of
            // ESRITable.OIDFieldName, which OidInList uses.
            return String.Format("{0} IN ({1})", element.Fields.QualifiedOIDFieldName, oidsStr); 
        }

        public static String FieldEquals(String fieldName, String value)
        {
            // A null value throws, but an empty one is allowed. The value is checked before the
            // field name.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if ( String.IsNullOrEmpty(fieldName) )
            {
                throw new ArgumentNullException("fieldName");
            }
            // For the field "NAME" and the value "it's", this gives NAME='it''s'.
            return String.Format("{0}='{1}'", fieldName, value.Replace("'", "''")); 
        }

        public static String OidEquals(ITable table, Int32 oid)
        {
            // An unquoted numeric comparison with spaces around '=', e.g. "OBJECTID = 12" for an
            // OID field of that name.
            return String.Format("{0} = {1}", table.OIDFieldName, oid); 
        }

        public static String TwoFieldsAreEqual(String fieldName1, String fieldName2)
        {
            if (String.IsNullOrEmpty(fieldName1))
            {
                throw new ArgumentNullException("fieldName1");
            }
            if (String.IsNullOrEmpty(fieldName2))
            {
                throw new ArgumentNullException("fieldName2");
            }
            // Compares two columns rather than a column and a literal, so neither side is quoted.
            return String.Format("{0}={1}", fieldName1, fieldName2); 
        }
        public static String FieldEquals(this IFogDataLayerSet element, String internalFieldName, String value)
        {
            // Of the element overloads, only this one checks element and throws
            // ArgumentNullException for null.
            if (element == null)
            {
                throw new ArgumentNullException("element"); 
            }
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldEquals(fieldName, value);
        }

        public static String False(IFogDataLayerSet element)
        {
            // Yields "<oid field>=-1", which no row meets because ArcGIS object IDs are positive,
            // so the query returns an empty result set.
            return String.Format("{0}=-1", element.ESRITable.OIDFieldName);
        }

        public static String FieldIsNotEqual(String fieldName, String value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // The string form quotes the value: ("STATUS", "x") gives STATUS<>'x'. In SQL, rows
            // where the field is NULL do not satisfy <>.
            return String.Format("{0}<>'{1}'", fieldName, value.Replace("'", "''"));
        }

        public static String FieldIsNotEqual(IFogDataLayerSet element, String internalFieldName, String value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldIsNotEqual(fieldName, value);
        }

        public static String FieldIsNotEqual(String fieldName, Int32 value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // The integer form leaves the value unquoted: ("LEVEL", 0) gives LEVEL<>0.
            return String.Format("{0}<>{1}", fieldName, value);
        }

        public static String FieldIsNotEqual(IFogDataLayerSet element, String internalFieldName, Int32 value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldIsNotEqual(fieldName, value);
        }
        /// <summary>
        /// This and FirstFieldIsLess compare two columns; both names are required and neither is
        /// quoted.
        /// </summary>
        public static String FirstFieldIsGreater(String fieldName1, String fieldName2)
        {
            if (String.IsNullOrEmpty(fieldName1))
            {
                throw new ArgumentNullException("fieldName1");
            }
            if (String.IsNullOrEmpty(fieldName2))
            {
                throw new ArgumentNullException("fieldName2");
            }
            return String.Format("{0}>{1}", fieldName1, fieldName2);
        }

        public static String FirstFieldIsLess(String fieldName1, String fieldName2)
        {
            if (String.IsNullOrEmpty(fieldName1))
            {
                throw new ArgumentNullException("fieldName1");
            }
            if (String.IsNullOrEmpty(fieldName2))
            {
                throw new ArgumentNullException("fieldName2");
            }
            return String.Format("{0}<{1}", fieldName1, fieldName2);
        }

        public static String FieldIsNullOrEquals(String fieldName, Int32 value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // The field name fills both {0} slots: ("F", 3) gives "(F IS NULL) OR (F=3)", which
            // also matches the NULL rows that a plain comparison skips.
            return String.Format("({0} IS NULL) OR ({0}={1})", fieldName,  value);
        }
        
        public static String FieldIsNullOrEquals(IFogDataLayerSet element, String internalFieldName, Int32 value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldIsNullOrEquals(fieldName, value);
        }

        public static String FieldIsNullOrEmpty(String fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            return String.Format("({0} IS NULL) OR ({0}='{1}')", fieldName, String.Empty);
        }

        public static String FieldIsNullOrEmpty(IFogDataLayerSet element, String internalFieldName)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldIsNullOrEmpty(fieldName);
        }

        /// <summary>
        /// Both internal names are resolved before delegating, so each must map to a non-empty name
        /// to pass the checks below.
        /// </summary>
        public static String FieldsAreEqual(IFogDataLayerSet element, String internalFieldName1, String internalFieldName2)
        {
            string fieldName1 = element.Fields.FindESRIName(internalFieldName1);
            string fieldName2 = element.Fields.FindESRIName(internalFieldName2);
            return FieldsAreEqual(fieldName1, fieldName2);
        }

        public static String FieldsAreEqual(String fieldName1, String fieldName2)
        {
            if (String.IsNullOrEmpty(fieldName1))
            {
                throw new ArgumentNullException("fieldName1");
            }
            if (String.IsNullOrEmpty(fieldName2))
            {
                throw new ArgumentNullException("fieldName2");
            }
            return String.Format("{0}={1}", fieldName1, fieldName2);
        }

        public static String FieldsAreNotEqual(IFogDataLayerSet element, String internalFieldName1, String internalFieldName2)
        {
            string fieldName1 = element.Fields.FindESRIName(internalFieldName1);
            string fieldName2 = element.Fields.FindESRIName(internalFieldName2);
            return FieldsAreNotEqual(fieldName1, fieldName2);
        }

        public static String FieldsAreNotEqual(String fieldName1, String fieldName2)
        {
            if (String.IsNullOrEmpty(fieldName1))
            {
                throw new ArgumentNullException("fieldName1");
            }
            if (String.IsNullOrEmpty(fieldName2))
            {
                throw new ArgumentNullException("fieldName2");
            }
            return String.Format("{0}<>{1}", fieldName1, fieldName2);
        }

        public static String FieldIsNullOrNotEqual(String fieldName, Int32 value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // Unlike FieldIsNullOrEquals, the two tests are not parenthesized: ("F", 2) gives "F
            // IS NULL OR F<>2". And and Or put parentheses around each operand, so passing this
            // through them keeps the OR grouped.
            return String.Format("{0} IS NULL OR {0}<>{1}", fieldName, value);
        }

        public static String FieldIsNullOrNotEqual(IFogDataLayerSet element, String internalFieldName, Int32 value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldIsNullOrNotEqual(fieldName, value);
        }

        public static string FieldIsNotNull( IFogDataLayerSet element, string internalFieldName )
        {
            return FieldIsNotNull( element.Fields.FindESRIName( internalFieldName ) );
        }

        public static string FieldIsNotNull( string fieldName )
        {
            if ( string.IsNullOrEmpty( fieldName ) ) {
                throw new ArgumentNullException( "fieldName" );
            }
            return string.Format( "{0} IS NOT NULL", fieldName );
        }

        public static string FieldIsNull( IFogDataLayerSet element, string internalFieldName )
        {
            return FieldIsNull( element.Fields.FindESRIName( internalFieldName ) );
        }

        public static string FieldIsNull( string fieldName )
        {
            if ( string.IsNullOrEmpty( fieldName ) ) {
                throw new ArgumentNullException( "fieldName" );
            }
            return string.Format( "{0} IS NULL", fieldName );
        }

        public static string FieldIsNotNullOrEmptyString( IFogDataLayerSet element, string internalFieldName )
        {
            return FieldIsNotNullOrEmptyString( element.Fields.FindESRIName( internalFieldName ) );
        }

        public static string FieldIsNotNullOrEmptyString( string fieldName )
        {
            if ( string.IsNullOrEmpty( fieldName ) ) {
                throw new ArgumentNullException( "fieldName" );
            }
            return string.Format( "({0} IS NOT NULL) AND ({0}<>'')", fieldName );
        }


        public static String And(params String[] expressions)
        {
            // A null or empty operand is refused with ArgumentOutOfRangeException, and a null
            // array makes Any throw ArgumentNullException. An empty array passes and produces
            // String.Empty.
            if (expressions.Any<String>(String.IsNullOrEmpty))
            {
                throw new ArgumentOutOfRangeException("expressions");
            }
            // Each operand is parenthesized so that inner ORs keep their meaning: ("A=1", "B=2 OR
            // C=3") gives "(A=1) AND (B=2 OR C=3)".
            return String.Join(" AND ", expressions.Select(e => String.Format("({0})", e)) );

        }

        public static String And(IEnumerable<String> expressions)
        {
            // Follows the same rules as the params overload; the sequence is enumerated twice,
            // once to validate and once to join.
            if (expressions.Any<String>(String.IsNullOrEmpty))
            {
                throw new ArgumentOutOfRangeException("expressions");
            }
            return String.Join(" AND ", expressions.Select(e => String.Format("({0})", e)));

        }       

        public static String Or(String expression1, String expression2)
        {
            if (String.IsNullOrEmpty(expression1))
            {
                throw new ArgumentNullException("expression1");
            }
            if (String.IsNullOrEmpty(expression2))
            {
                throw new ArgumentNullException("expression2");
            }
            // ("A=1", "B=2") gives "(A=1) OR (B=2)".
            return String.Format("({0}) OR ({1})", expression1, expression2);
        }

        public static String Or(String expression1, String expression2, String expression3)
        {
            if (String.IsNullOrEmpty(expression1))
            {
                throw new ArgumentNullException("expression1");
            }
            if (String.IsNullOrEmpty(expression2))
            {
                throw new ArgumentNullException("expression2");
            }
            if (String.IsNullOrEmpty(expression3))
            {
                throw new ArgumentNullException("expression3");
            }
            return String.Format("({0}) OR ({1}) OR ({2})", expression1, expression2, expression3);
        }

        public static String Not(String expression1)
        {
            if (String.IsNullOrEmpty(expression1))
            {
                throw new ArgumentNullException("expression1");
            }
            // The parentheses make NOT apply to the whole expression: "A=1 OR B=2" gives "NOT (A=1
            // OR B=2)".
            return String.Format("NOT ({0})", expression1);
        }

        public static String DateFieldIsEqualToDate(IFogDataLayerSet element, String internalFieldName, DateTime requestDate)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return DateFieldIsEqualToDate(fieldName, requestDate);
        }
        public static String DateFieldIsEqualToDate(String fieldName, DateTime requestDate)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // The "u" pattern writes "yyyy-MM-dd HH:mm:ssZ" from the value as given, without
            // converting it to UTC. Invariant culture keeps the digits and separators fixed.
            string dateQuotedString = requestDate.ToString("u", System.Globalization.CultureInfo.InvariantCulture);
            dateQuotedString =dateQuotedString.Substring(0, dateQuotedString.Length - 1); // Removing Z
            // The result has the form F=date 'yyyy-MM-dd HH:mm:ss', so the match is exact to the
            // second.
            return String.Format("{0}=date '{1}'", fieldName, dateQuotedString);
        }

        public static string FieldEquals(string fieldName, int value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName"); 
            }
           	return String.Format("{0}={1}", fieldName, value);
        }

        public static string FieldEquals(IFogDataLayerSet element, string internalFieldName, int value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldEquals(fieldName, value);
        }

        public static string FieldIsTrue(IFogDataLayerSet element, string internalFieldName)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            // Builds "(F IS NOT NULL) AND (F<>0)" from the resolved name, so any non-zero value
            // counts as true. The string overloads then reject a resolved name that is null or
            // empty.
            return And(
                FieldIsNotNull(fieldName),
                FieldIsNotEqual(fieldName,0)
                );
        }


        public static String FieldEquals(String fieldName, Double value)
        {
            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            // Invariant culture keeps the decimal separator a '.', so 2.5 is written as 2.5 even
            // where the current culture would write 2,5.
            string value_s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return String.Format("{0}={1}", fieldName, value_s);
        }

        public static String FieldEquals(IFogDataLayerSet element, String internalFieldName, Double value)
        {
            string fieldName = element.Fields.FindESRIName(internalFieldName);
            return FieldEquals(fieldName, value);
        }

        public static String AlwaysFalseQuery(IFogDataLayerSet element)
        {
            // Produces "<oid field> IN (-100)" through OidInList; like False, it selects no row
            // because object IDs are positive.
            return FogQueryConstructor.OidInList(element, new[] { -100 });
        }

    }
}
