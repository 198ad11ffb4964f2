/*
 * Maps an array property's Name to a new, empty label expression of the class with the same simple
 * name, passing empty strings for every text argument; the caller fills in the rest.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class HeCoreLabelExpressionFactory
    {
        /// <summary>
        /// Returns null when the name matches none of the eight listed types, so callers must check
        /// for null. The method is virtual, so a derived factory can handle further names.
        /// </summary>
        public virtual ILabelExpression InstantiateExpressionForProperty(IFOGArrayProperty curArrayProperty)
        {
            ILabelExpression labelExpression = null;

            // typeof(...).Name is the class name without its namespace and the comparison is exact
            // and case-sensitive, so renaming a class changes the string it is matched by.
            if (curArrayProperty.Name == typeof(FieldLabelExpression).Name)
            {
                labelExpression = new FieldLabelExpression(string.Empty, string.Empty);
            }
            else if (curArrayProperty.Name == typeof(InternalFieldLabelExpression).Name)
            {
                labelExpression = new InternalFieldLabelExpression(String.Empty, String.Empty);
            } 
            else if (curArrayProperty.Name == typeof(InternalNumericFieldWithUnitsExpression).Name)
            {
                labelExpression = new InternalNumericFieldWithUnitsExpression(String.Empty, String.Empty);
            }
            else if (curArrayProperty.Name == typeof(PerviousByImperviousAreaLabelExpression).Name)
            {
                labelExpression = new PerviousByImperviousAreaLabelExpression(String.Empty, String.Empty, String.Empty);
            }
            else if (curArrayProperty.Name == typeof(TextLabelExpression).Name)
            {
                labelExpression = new TextLabelExpression(string.Empty);
            }
            else if (curArrayProperty.Name == typeof(LineBreakLabelExpression).Name)
            {
                // LineBreakLabelExpression derives from TextLabelExpression, but the exact name
                // comparison keeps the two apart whatever the order of the tests.
                labelExpression = new LineBreakLabelExpression();
            }
            else if (curArrayProperty.Name == typeof(FormattedNumericDatabaseFieldExpression).Name)
            {
                labelExpression = new FormattedNumericDatabaseFieldExpression(string.Empty, String.Empty);
            }
            else if (curArrayProperty.Name == typeof(FormattedNumericInternalFieldExpression).Name)
            {
                labelExpression = new FormattedNumericInternalFieldExpression(string.Empty,  String.Empty);
            }

            return labelExpression;
        }
    }
}
