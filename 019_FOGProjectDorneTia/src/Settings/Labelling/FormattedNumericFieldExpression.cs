/*
 * Renders a numeric field's preparatory variable as a VB FormatNumber call, controlled by
 * Precision, IncludeLeadingDigit and GroupDigits, and appends the inherited Units text when it is
 * set. The declaring and filling code inherited from NumericFieldWithUnitsExpression is unchanged;
 * only the final expression differs.
 */
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class FormattedNumericFieldExpression : NumericFieldWithUnitsExpression, IFormattedNumericFieldLabelExpression
    {
        protected FormattedNumericFieldExpression()
        {
        }

        protected FormattedNumericFieldExpression(IFieldNameProvider fieldNameProvider, string fieldAliasName)
            : base(fieldNameProvider, fieldAliasName)
        {
        }

        [UserSettingDescriptionProperty]
        public bool ShowUnits
        {
            get { return !string.IsNullOrEmpty(Units); }
            // ShowUnits is derived entirely from Units. The empty setter makes any assignment,
            // including the one in Assign, have no effect.
            set { } // Implizit immer gesetzt wenn Units angegeben sind
        }

        [UserSettingDescriptionProperty]
        public bool IncludeLeadingDigit { get; set; }

        [UserSettingDescriptionProperty]
        public bool GroupDigits { get; set; }

        public override string ToVbExpression(IFogElement targetElement)
        {
            string prepVarName = PreparatoryVariableName;

            // With variable v, Precision 2, IncludeLeadingDigit true and GroupDigits false, this
            // yields FormatNumber(v, 2, -1, , 0). A negative Precision becomes -1, and the empty
            // fourth argument leaves that option at its default.
            string vbExpr = string.Format("FormatNumber({0}, {1}, {2}, {3}, {4})",
                prepVarName,
                Precision < 0 ? -1 : Precision,
                IncludeLeadingDigit ? -1 : 0,
                string.Empty,
                GroupDigits ? -1 : 0);

            // With Units set to m, the text & " m" is appended, giving FormatNumber(...) & " m".
            if (ShowUnits)
                vbExpr += string.Format(" & \" {0}\"", Units);

            return vbExpr;
        }

        public override void Assign(IFogClone originalLabelExpression)
        {
            ShowUnits = ((FormattedNumericFieldExpression) originalLabelExpression).ShowUnits;
            IncludeLeadingDigit = ((FormattedNumericFieldExpression) originalLabelExpression).IncludeLeadingDigit;
            GroupDigits = ((FormattedNumericFieldExpression) originalLabelExpression).GroupDigits;
            base.Assign(originalLabelExpression);
        }
    }
}
