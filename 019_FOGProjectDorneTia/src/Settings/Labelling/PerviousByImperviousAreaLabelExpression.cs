/*
 * Labels an area with its pervious part, computed as total area minus impervious area, by emitting
 * VB script in two pieces. GetPersonalPreparatoryVbExpression writes a block that declares and
 * fills a variable. ToVbExpression returns only that variable's name, so the block must come
 * before the label text that uses it. Both internal field names are resolved for each element, in
 * qualified form on layers that carry a relationship class.
 */
using System;
using System.Collections.Generic;
using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    class PerviousByImperviousAreaLabelExpression : MultiFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected PerviousByImperviousAreaLabelExpression()
        {
        }

        public PerviousByImperviousAreaLabelExpression(string internalTotalAreaFieldName, string internalImperviousAreaFieldName, String aliasName)
            : base(aliasName)
        {
            InternalTotalAreaFieldName      = internalTotalAreaFieldName;
            InternalImperviousAreaFieldName = internalImperviousAreaFieldName;
            // Both generated pieces refer to this name, so the block and the label text must agree
            // on it.
            PreparatoryVariableName = "dPerviousArea";
        }

        /// <summary>
        /// Base field which represents the whole area of the connection point
        /// </summary>
        [UserSettingDescriptionProperty]
        public string InternalTotalAreaFieldName { get; set; }
        /// <summary>
        /// Field which represents whole part of the area on which water remains
        /// </summary>
        [UserSettingDescriptionProperty]
        public string InternalImperviousAreaFieldName { get; set; }

        /// <summary>
        /// Yields the total area field first and the impervious area field second, so
        /// GetAllQualifiedFieldNames lists them in that order.
        /// </summary>
        public override IEnumerable<string> InternalFields
        {
            get
            {
                yield return InternalTotalAreaFieldName;
                yield return InternalImperviousAreaFieldName;
            }
        }

        public override string GetPersonalPreparatoryVbExpression(IFogElement targetElement)
        {
            bool hasJoinedTables = HasJoinedTables(targetElement);
            string qualifiedTotalAreaFieldName      = GetQualifiedFieldName(targetElement, InternalTotalAreaFieldName, hasJoinedTables);
            string qualifiedImperviousAreaFieldName = GetQualifiedFieldName(targetElement, InternalImperviousAreaFieldName, hasJoinedTables);
            string varName = PreparatoryVariableName;

            string expression = "Dim " + varName + Environment.NewLine;
            // Starts the variable at 0, so the label shows 0 when either field is null.
            expression += varName + " = " + 0 + Environment.NewLine;
            expression += string.Format("If Not IsNull([{0}]) And Not IsNull([{1}]) Then" + Environment.NewLine, 
                                             qualifiedTotalAreaFieldName, qualifiedImperviousAreaFieldName);
            expression += "\t" + string.Format("{0} = FormatNumber([{1}] - [{2}], {3}, {4}, {5}, {6})",
                                            varName,
                                            qualifiedTotalAreaFieldName,
                                            qualifiedImperviousAreaFieldName,
                                            Precision < 0 ? -1 : Precision,
                                            -1, string.Empty, 0) + Environment.NewLine;
            expression += "End If" + Environment.NewLine;

            return expression;
        }

        public override string ToVbExpression(IFogElement targetElement)
        {
            // The variable only has a value if the preparatory block ran earlier in the same
            // script.
            return string.Format("{0}", PreparatoryVariableName);
        }

        /// <summary>
        /// Casts to this type, so any other source throws InvalidCastException;
        /// PreparatoryVariableName is not copied here.
        /// </summary>
        public override void Assign(IFogClone originalLabelExpression)
        {
            InternalTotalAreaFieldName      = ((PerviousByImperviousAreaLabelExpression) originalLabelExpression).InternalTotalAreaFieldName;
            InternalImperviousAreaFieldName = ((PerviousByImperviousAreaLabelExpression) originalLabelExpression).InternalImperviousAreaFieldName;
            base.Assign(originalLabelExpression);
        }
    }
}
