/*
 * Builds an ordered list of typed parse rules that turn the text cells of one pasted row into
 * values on a table point of type T. Callers chain the Construct methods to set up the rules, then
 * call TryUpdateRowWithParsedValues once per row. Each Construct method appends one rule that
 * pairs a cell picker with an assigner delegate. When applied, a rule picks its text and decides
 * what blank text means from its optional flag. It then tries the current culture before the
 * invariant culture and hands the parsed value to the assigner. A row is accepted only if every
 * rule succeeds, in the order the rules were added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using FOG.Interfaces;
using FOG.Common;

using System.Linq;

namespace FOG.Project.SpecificObjects.TabularData
{
    public class ParseRulesForExternalPaste<T> : IParseRulesForExternalPaste
        where T : IFogSpecialTablePoint
    {
        #region Fields
        /// <summary>
        /// Rules are kept in the order they were constructed, and TryUpdateRowWithParsedValues
        /// applies them in that order.
        /// </summary>
        List<ParseRule> m_parseRules = new List<ParseRule>();
        #endregion

        #region Constructor
        public ParseRulesForExternalPaste()
        {

        }
        #endregion

        #region Rule constructors
        /// <summary>
        /// Numeric rules default to optional, so a blank or unparseable cell does not reject the
        /// row. The method returns this so that calls can be chained.
        /// </summary>
        public ParseRulesForExternalPaste<T> ConstructDoubleValue(int position,
            Action<T, double> assigner, bool optional = true)
        {
            m_parseRules.Add(new ParseRuleForDouble() 
            {
                ValuePicker = new SingleValuePicker(position),
                Assigner = assigner,
                IsOptional = optional 
            });

            return this;
        }

        public ParseRulesForExternalPaste<T> ConstructIntValue(int position,
            Action<T, int> assigner, bool optional = true)
        {
            m_parseRules.Add(new ParseRuleForInt()
            {
                ValuePicker = new SingleValuePicker(position),
                Assigner = assigner,
                IsOptional = optional
            });

            return this;
        }

        /// <summary>
        /// Date rules read several cells joined by a space, so values spread over separate columns
        /// are parsed as one string. For example, positions {0, 2} over the cells a, b, c give "a
        /// c". Unlike the numeric rules, date rules default to required.
        /// </summary>
        public ParseRulesForExternalPaste<T> ConstructDateTimeValue(int[] datePositions,
            Action<T, DateTime> assigner, bool optional = false)
        {
            m_parseRules.Add(new ParseRuleForDateTime()
            {
                ValuePicker = new JountValuesPicker(datePositions),
                Assigner = assigner,
                IsOptional = optional
            });

            return this;
        }

        /// <summary>
        /// Reads a single cell and defaults to required, like the date rule.
        /// </summary>
        public ParseRulesForExternalPaste<T> ConstructTimespanValue(int position,
            Action<T, TimeSpan> assigner, bool optional = false)
        {
            m_parseRules.Add(new ParseRuleForTimeSpan()
            {
                ValuePicker = new SingleValuePicker(position),
                Assigner = assigner,
                IsOptional = optional
            });

            return this;
        }
        #endregion

        public bool TryUpdateRowWithParsedValues(IFogTableBasedSpecialItem specialObject, IFogSpecialTablePoint point, string[] rowComponentsAsString)
        {
            // The cast throws InvalidCastException if the point is not a T, because the rules'
            // assigners are typed for T.
            T realPoint = (T)point;

            // All stops at the first rule that returns false. Values already assigned by earlier
            // rules stay on the point even when the row is rejected.
            return m_parseRules.All(parseRule => parseRule.TryApply(specialObject, realPoint, rowComponentsAsString));
        }

        #region Helpful classes
        /// <summary>
        /// Extracts the text that one rule parses from the row's cells.
        /// </summary>
        abstract class ValuePicker
        {
            #region Implementation
            public abstract string GetStringRepresentation(string[] rowComponentsAsString);
            #endregion
        }

        class SingleValuePicker : ValuePicker
        {
            #region Fields
            private int Position { get; set; }
            #endregion

            #region Constructor
            public SingleValuePicker(int position)
            {
                this.Position = position;
            }
            #endregion

            #region Implementation
            public override string GetStringRepresentation(string[] rowComponentsAsString)
            {
                // A position past the end of a short row yields an empty string, which ParseRule
                // then treats as a blank cell.
                if (this.Position < rowComponentsAsString.Length)
                {
                    return rowComponentsAsString[this.Position];
                }
                else
                {
                    return String.Empty;
                }
            }
            #endregion
        }

        class JountValuesPicker : ValuePicker
        {
            #region Fields
            private int[] Positions { get; set; }

            public String Separator { get; set; }
            #endregion

            #region Constructors
            public JountValuesPicker(int[] positions)
            {
                this.Positions = positions;
                // A single space is the default separator, and the property can be changed after
                // construction.
                this.Separator = " ";
            }
            #endregion

            #region Implementation
            public override string GetStringRepresentation(string[] rowComponentsAsString)
            {
                string resultRepresentation = String.Empty;
                for (int i = 0; i < this.Positions.Length; ++i)
                {
                    int position = this.Positions[i];
                    if(position < rowComponentsAsString.Length)
                    {
                        // Cells at missing positions are skipped. A separator is added only once
                        // the result is non-empty, so an empty leading cell adds no separator: the
                        // cells "" and "b" give "b".
                        resultRepresentation += String.IsNullOrEmpty(resultRepresentation) ?
                            rowComponentsAsString[position] : this.Separator + rowComponentsAsString[position];
                    }
                }

                return resultRepresentation;
            }
            #endregion
        }

        /// <summary>
        /// Base of the typed rules; each subclass adds an Assigner and the parse for its own type.
        /// </summary>
        abstract class ParseRule
        {
            #region Fields
            public ValuePicker ValuePicker { get; set; }

            public bool IsOptional { get; set; }
            #endregion

            #region Implementation
            public bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string[] rowComponentsAsString)
            {
                string valueAsString = this.ValuePicker.GetStringRepresentation(rowComponentsAsString);

                // Blank or whitespace-only text never reaches the parser or the assigner. An
                // optional rule succeeds and leaves the point's value unchanged, while a required
                // rule rejects the row.
                if (String.IsNullOrEmpty(valueAsString.Trim()))
                {
                    return this.IsOptional;
                }
                else
                {
                    return this.TryApply(specialObject, point, valueAsString);
                }
            }

            protected abstract bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string valueAsString);

            #endregion
        }

        class ParseRuleForDouble : ParseRule
        {
            #region Fields
            public Action<T, double> Assigner { get; set; }
            #endregion

            #region Overrides
            protected override bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string valueAsString)
            {
                double value;
                bool parsingResult = true;
                // Thousands separators are excluded so that a group separator is never silently
                // dropped. For example, under a culture that uses '.' for grouping, "1.5" fails
                // the current-culture parse instead of becoming 15, and the invariant parse then
                // reads it as 1.5.
                if (!Double.TryParse(valueAsString, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) &&
                    !Double.TryParse(valueAsString, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                {
                    value = 0;
                    parsingResult = false;
                }

                // An optional rule with unparseable text still succeeds and assigns 0. Blank text,
                // by contrast, assigns nothing.
                if (parsingResult || this.IsOptional)
                {
                    // Only doubles pass through the special object's ConvertToValidValue, so the
                    // assigner receives that result rather than the raw parsed value.
                    value = specialObject.ConvertToValidValue(value);
                    this.Assigner(point, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            #endregion
        }


        class ParseRuleForInt : ParseRule
        {
            #region Fields
            public Action<T, int> Assigner { get; set; }
            #endregion

            #region Overrides
            protected override bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string valueAsString)
            {
                int value;
                bool parsingResult = true;
                // NumberStyles.Any keeps thousands separators here, unlike the double rule. The
                // current culture is tried first, then the invariant culture.
                if (!Int32.TryParse(valueAsString, NumberStyles.Any, CultureInfo.CurrentCulture, out value) &&
                    !Int32.TryParse(valueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    value = 0;
                    parsingResult = false;
                }

                // An optional rule stores 0 when the text cannot be parsed.
                if (parsingResult || this.IsOptional)
                {
                    this.Assigner(point, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            #endregion
        }

        class ParseRuleForDateTime : ParseRule
        {
            #region Fields
            public Action<T, DateTime> Assigner { get; set; }
            #endregion

            #region Overrides
            protected override bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string valueAsString)
            {
                DateTime value;
                bool parsingResult = true;
                if (!DateTime.TryParse(valueAsString, CultureInfo.CurrentCulture, DateTimeStyles.None, out value) &&
                    !DateTime.TryParse(valueAsString, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                {
                    // The fallback is the current clock time, and it is assigned only when the
                    // rule is optional.
                    value = DateTime.Now;
                    parsingResult = false;
                }

                if (parsingResult || this.IsOptional)
                {
                    this.Assigner(point, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            #endregion
        }

        class ParseRuleForTimeSpan : ParseRule
        {
            #region Fields
            public Action<T, TimeSpan> Assigner { get; set; }
            #endregion

            #region Overrides
            protected override bool TryApply(IFogTableBasedSpecialItem specialObject, T point, string valueAsString)
            {
                TimeSpan value;
                bool parsingResult = true;
                // Tries the current culture and then the invariant culture; an optional rule that
                // fails both stores TimeSpan.Zero.
                if (!TimeSpan.TryParse(valueAsString, CultureInfo.CurrentCulture, out value) &&
                    !TimeSpan.TryParse(valueAsString, CultureInfo.InvariantCulture, out value))
                {
                    value = TimeSpan.Zero;
                    parsingResult = false;
                }

                if (parsingResult || this.IsOptional)
                {
                    this.Assigner(point, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            #endregion
        }
        #endregion
    }
}
