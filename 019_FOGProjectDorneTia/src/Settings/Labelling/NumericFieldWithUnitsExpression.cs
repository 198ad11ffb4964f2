/*
 * Labels a numeric database field with a unit suffix. GetPersonalPreparatoryVbExpression produces
 * VB code that declares the preparatory variable and fills it from the field, scaled by Factor
 * when set, or with 0 when the field is null. ToVbExpression then renders that variable rounded to
 * Precision with Units appended. Both methods build their output around PreparatoryVariableName.
 */
using System.Globalization;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class NumericFieldWithUnitsExpression : SingleFieldLabelExpression, INumericFieldWithUnitsLabelExpression
    {
        protected NumericFieldWithUnitsExpression()
        {
        }

        protected NumericFieldWithUnitsExpression(IFieldNameProvider fieldNameProvider, string fieldAliasName)
            : base(fieldNameProvider, fieldAliasName)
        {
        }

        [UserSettingDescriptionProperty]
        public string Units { get; set; }

        [UserSettingDescriptionProperty]
        public int Precision { get; set; }

        [UserSettingDescriptionProperty]
        public double? Factor { get; set; }

        public override string GetPersonalPreparatoryVbExpression(IFogElement targetElement)
        {
            string fieldName = FieldNameProvider.ToQualifiedDatabaseFieldName(targetElement);
            string variableName = PreparatoryVariableName;

            // For variable v, field F and Factor 2, the generated lines are: Dim v, If Not
            // IsNull([F]) Then, a tab then v = [F] * 2, Else, a tab then v = 0, and End If. Each
            // line ends with Environment.NewLine.
            string vbCode = "Dim " + variableName + System.Environment.NewLine;

            vbCode += string.Format("If Not IsNull([{0}]) Then" + System.Environment.NewLine, fieldName);
            vbCode += string.Format("\t{0} = [{1}]", variableName, fieldName);
            // The invariant culture keeps the decimal point a dot regardless of the current
            // culture, so Factor 0.001 becomes * 0.001 and never * 0,001.
            vbCode += (Factor.HasValue ? string.Format(CultureInfo.InvariantCulture, " * {0}", Factor.Value) : string.Empty) + System.Environment.NewLine;
            vbCode += "Else" + System.Environment.NewLine;
            vbCode += string.Format("\t{0} = 0", variableName) + System.Environment.NewLine;
            vbCode += "End If" + System.Environment.NewLine;

            return vbCode;
        }

        public override string ToVbExpression(IFogElement targetElement)
        {
            string prepVarName = PreparatoryVariableName;

            // A negative Precision skips formatting, so variable v with Units m gives v & " m".
            if (Precision < 0)
                return string.Format("{0} & \" {1}\"", prepVarName, Units);
            // With Precision 2 and Units m this gives FormatNumber(Round(v,2),2,-1,,0) & " m". The
            // value is rounded first and then formatted with the same number of decimals.
            return string.Format("FormatNumber(Round({0},{1}),{1},-1,,0) & \" {2}\"", prepVarName, Precision, Units);
        }

        public override void Assign(IFogClone originalLabelExpression)
        {
            Units = ((NumericFieldWithUnitsExpression)originalLabelExpression).Units;
            Precision = ((NumericFieldWithUnitsExpression)originalLabelExpression).Precision;
            Factor = ((NumericFieldWithUnitsExpression)originalLabelExpression).Factor;
            base.Assign(originalLabelExpression);
        }
    }
}
