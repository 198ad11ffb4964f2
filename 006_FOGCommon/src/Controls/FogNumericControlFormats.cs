using System;
using System.Globalization;
namespace FOG.Common.Controls
{
    /// <summary>
    /// Encapsulates the format and behavior of the numeric control for the specific type.
    /// </summary>
    /// <typeparam name="T">Type of value associated with the control.</typeparam>
    public abstract class FogNumericControlFormat<T> : FogNumericControlFormat where T : struct, IComparable
    {
        protected abstract void ResetMin();
        protected abstract void ResetMax();
        /// <summary>
        /// Attempts parsing to parse the value.
        /// </summary>
        /// <param name="valueToParse"></param>
        /// <returns>Parsed value if successful or null otherwise.</returns>
        public abstract T? TryParseToType(string valueToParse);
        /// <summary>
        /// Converts value to desired type.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted value or throws an some kind of exception if the conversion fails.</returns>
        public abstract T ConvertToType(object value);
        /// <summary>
        /// Gets textual representation of numeric value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract string TypedValueToString(T value);
        /// <summary>
        /// Initializes new instance with specified formatting and behavior of the control.
        /// </summary>
        /// <param name="dataType"></param>
        protected FogNumericControlFormat(FogNumericControl.NumericType dataType)
            : base(dataType)
        {
        }
        /// <summary>
        /// Strongly typed access to maximum value the control can accept.
        /// </summary>
        public T TypedMax { get; set; }
        /// <summary>
        /// Strongly typed access to minimum value the control can accept.
        /// </summary>
        public T TypedMin { get; set; }
        /// <summary>
        /// Loosely typed version of the maximum value the control can accept.
        /// </summary>
        public override object Max
        {
            get { return TypedMax; }
            set
            {
                // Null restores the type's full range instead of being converted. Other values go
                // through Convert, which can throw, for example on overflow when 40000 is assigned
                // to the 16-bit format.
                if (value == null)
                {
                    ResetMax();
                    return;
                }

                TypedMax = ConvertToType(value);
            }
        }
        /// <summary>
        /// Loosely typed version of the minimum value the control can accept.
        /// </summary>
        public override object Min
        {
            get { return TypedMin; }
            set
            {
                if (value == null)
                {
                    ResetMin();
                    return;
                }

                TypedMin = ConvertToType(value);
            }
        }
        /// <summary>
        /// Converts textual representation of numeric value to its typed value.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override object TryParse(string text)
        {
            return TryParseToType(text);
        }
        /// <summary>
        /// Execute the parser and tries to correct misplaced formatting (decimal separators) related problems to ensure proper parsing.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="parser"></param>
        /// <returns></returns>
        protected T? TryParse(string value, Func<string, T?> parser)
        {
            // Before we try to parse the floating point value we will try to correctly handle some typical 
            // misformatting, such as: missing integer/fractional part or '.', ',' used instead of the current 
            // culture settings standard decimal separator.
            value = CorrectMisformattedValueWithoutRisk(value);
            // A first pass pads only a leading or trailing current-culture separator. Replacing
            // '.' and ',' is tried only when that pass fails, because it also turns group
            // separators into decimal separators. In en-US, "1,000.5" would become "1.000.5" and
            // fail.
            T? retVal = parser(value);
            if (retVal != null)
            {
                return new T?(retVal.Value);
            }
            value = CorrectMisformattedValueWithRisk(value);
            return parser(value);
        }
        private string CorrectMisformattedValueWithRisk(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return val;
            }
            string decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Both characters map to the culture separator, so in de-DE ".5" and ",5" both become
            // ",5" before padding.
            val = val.Replace(".", decimalSeparator).Replace(",", decimalSeparator);
            // Padding runs again because a leading or trailing '.' or ',' only becomes the culture
            // separator here. In en-US, ",5" becomes ".5" and then "0.5".
            val = CorrectMisformattedValueWithoutRisk(val);
            return val;
        }
        /// <summary>
        /// Adds a zero before a leading separator or after a trailing one. In en-US, ".5" becomes
        /// "0.5" and "5." becomes "5.0". Null and empty text are returned unchanged.
        /// </summary>
        private string CorrectMisformattedValueWithoutRisk(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            string decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (value.StartsWith(decimalSeparator))
            {
                value = '0' + value;
            }
            if (value.EndsWith(decimalSeparator))
            {
                value += '0';
            }
            return value;
        }
        /// <summary>
        /// Converts value to desired type and gets its textual representation.
        /// Also executes conversion and formatting.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string ToString(object value)
        {
            // Text is refused here, so it is not converted past TryParse and its separator
            // correction.
            if (value is string)
            {
                throw new ArgumentException("Argument type can't be string");
            }
            // Null, unconvertible and out-of-range values all format as an empty string instead of
            // throwing.
            T? typedVal = ConvertToTypeSafe(value);
            if (typedVal == null)
            {
                return string.Empty;
            }
            return TypedValueToString(typedVal.Value);
        }
        /// <summary>
        /// Attempts to convert value to desired type and gets its instance or null otherwise.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public T? ConvertToTypeSafe(object value)
        {
            T? convertedValue;
            try
            {
                // Values CommonUtils.IsNull reports as null are not handed to ConvertToType.
                if (CommonUtils.IsNull(value))
                {
                    convertedValue =  null;
                }
                else
                {
                    convertedValue = ConvertToType(value);
                }
            }
            catch (Exception)
            {
                convertedValue =  null;
            }
            return convertedValue;
        }
        /// <summary>
        /// Returns 'true' when strongly typed value obtained by parsing the text is withing the [Min, Max]
        /// range of this control format. Empty string is always valid for the control, so in this case
        /// 'true' is always returned.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override bool IsStrictlyValid(string text)
        {
            // Empty text counts as valid, so the field can be cleared. Text that does not parse is
            // never valid.
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            T? tryParseToType = TryParseToType(text);
            if (null == tryParseToType)
            {
                return false;
            }
            // Both bounds are inclusive. If Min is above Max, no non-empty text is valid.
            if (TypedMin.CompareTo(tryParseToType.Value) <= 0)
            {
                return (TypedMax.CompareTo(tryParseToType.Value) >= 0);
            }
            return false;
        }
        /// <summary>
        /// Extends the IsStrictlyValid function so that intermediate values (such as '-', '-.') can
        /// be identified as possibly valid and constructed in the iterative dialog manner.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override bool IsPossiblyValid(string text)
        {
            // A lone minus sign is accepted while typing only when the range allows negatives.
            // With Min 0, "-" is rejected. "-." goes on to IsStrictlyValid, where padding makes it
            // "-.0", which parses as zero.
            if ("-" == text)
            {
                return (TypedMin.CompareTo(ConvertToType(0)) < 0);
            }
            return IsStrictlyValid(text);
        }
    }
    /// <summary>
    /// 16-bit (signed) integer format control.
    /// </summary>
    internal sealed class FogNumericControlShortFormat : FogNumericControlFormat<System.Int16>
    {
        /// <summary>
        /// Initializes new control format with default values.
        /// </summary>
        public FogNumericControlShortFormat()
            : base(FogNumericControl.NumericType.Short)
        {
            // The full range is set here because TypedMin and TypedMax would otherwise both start
            // at zero, and only 0 would validate.
            ResetMax();
            ResetMin();
        }

        protected override void ResetMin()
        {
            TypedMin = Int16.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int16.MaxValue;
        }

        public override Int16? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
                                            {
                                                Int16 retVal;
                                                // NumberStyles.Any lets integer parsing accept a
                                                // decimal point only when the fractional digits are
                                                // zero. This is why a padded "5." (now "5.0") still
                                                // parses, while "5.5" fails.
                                                if (Int16.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture, out retVal))
                                                {
                                                    return retVal;
                                                }
                                                return null;
                                            });
        }

        public override Int16 ConvertToType(object value)
        {
            return Convert.ToInt16(value);
        }

        public override string TypedValueToString(Int16 value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
    /// <summary>
    /// 32-bit (signed) integer format control.
    /// </summary>
    internal sealed class FogNumericControlIntegerFormat : FogNumericControlFormat<System.Int32>
    {
        /// <summary>
        /// Initializes new control format with default values.
        /// </summary>
        public FogNumericControlIntegerFormat()
            : base(FogNumericControl.NumericType.Integer)
        {
            ResetMax();
            ResetMin();
        }

        protected override void ResetMin()
        {
            TypedMin = Int32.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int32.MaxValue;
        }

        public override Int32? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
            {
                Int32 retVal;
                if (Int32.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture, out retVal))
                {
                    return retVal;
                }
                return null;
            });
        }

        public override Int32 ConvertToType(object value)
        {
            return Convert.ToInt32(value);
        }

        public override string TypedValueToString(Int32 value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
    /// <summary>
    /// 64-bit (signed) integer format control.
    /// </summary>
    internal sealed class FogNumericControlLongFormat : FogNumericControlFormat<System.Int64>
    {
        /// <summary>
        /// Initializes new control format with default values.
        /// </summary>
        public FogNumericControlLongFormat()
            : base(FogNumericControl.NumericType.Long)
        {
            ResetMax();
            ResetMin();
        }

        protected override void ResetMin()
        {
            TypedMin = Int64.MinValue;
        }

        protected override void ResetMax()
        {
            TypedMax = Int64.MaxValue;
        }

        public override Int64? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
            {
                Int64 retVal;
                if (Int64.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture, out retVal))
                {
                    return retVal;
                }
                return null;
            });
        }

        public override Int64 ConvertToType(object value)
        {
            return Convert.ToInt64(value);
        }

        public override string TypedValueToString(Int64 value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
    /// <summary>
    /// Single (precision) floating point format control.
    /// </summary>
    internal sealed class FogNumericControlSingleFormat : FogNumericControlFormat<System.Single>, IFogPrecisionAwareNumericControlFormat
    {
        private int m_precision;
        /// <summary>
        /// Initializes new control format with default values.
        /// </summary>
        public FogNumericControlSingleFormat()
            : base(FogNumericControl.NumericType.Single)
        {
            ResetMax();
            ResetMin();
            // Starts with full precision and builds OutputFormat, which TypedValueToString needs.
            Precision = -1;
        }
        protected override void ResetMin()
        {
            TypedMin = Single.MinValue;
        }
        protected override void ResetMax()
        {
            TypedMax = Single.MaxValue;
        }

        /// <summary>
        /// Controls the presentation of floating point part. If zero or positive, then it will be displayed 
        /// as is ('0000.000'). If negative then all available precision will be used instead ('0000.0000000'). 
        /// </summary>
        public int Precision
        {
            get { return m_precision; }
            set
            {
                m_precision = value;
                // Any negative value means 15 fractional places. The value is read back after it
                // is stored.
                int precision = (Precision > -1) ? Precision : 15;
                // Every fractional place is optional, so trailing zeros are dropped. Precision 3
                // gives "0.###", so 2.5 shows as "2.5". Precision 0 gives "0.", which shows no
                // fractional digits.
                OutputFormat = "0.";
                for (int idx = 0; idx < precision; ++idx)
                {
                    OutputFormat += '#';
                }
            }
        }
        private string OutputFormat { get; set; }
        public override Single? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
            {
                Single retVal;
                if (Single.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture, out retVal))
                {
                    return retVal;
                }
                return null;
            });
        }

        public override Single ConvertToType(object value)
        {
            return Convert.ToSingle(value);
        }

        public override string TypedValueToString(Single value)
        {
            if (Precision > -1)
            {
                // Math.Round accepts only 0 to 15 digits, so a non-negative Precision must stay in
                // that range. The float is widened to double, rounded and narrowed back.
                value = (float) Math.Round(value, Precision);
            }
            return value.ToString(OutputFormat, CultureInfo.CurrentCulture);
        }
    }
    /// <summary>
    /// Double (precision) floating point format control.
    /// </summary>
    internal sealed class FogNumericControlDoubleFormat : FogNumericControlFormat<System.Double>, IFogPrecisionAwareNumericControlFormat
    {
        private int m_precision;
        /// <summary>
        /// Initializes new control format with default values.
        /// </summary>
        public FogNumericControlDoubleFormat()
            : base(FogNumericControl.NumericType.Double)
        {
            ResetMax();
            ResetMin();
            // Starts with full precision and builds OutputFormat, which TypedValueToString needs.
            Precision = -1;
        }
        protected override void ResetMin()
        {
            TypedMin = Double.MinValue;
        }
        protected override void ResetMax()
        {
            TypedMax = Double.MaxValue;
        }

        /// <summary>
        /// Controls the presentation of floating point part. If zero or positive, then it will be displayed 
        /// as is ('0000.000'). If negative then all available precision will be used instead ('0000.0000000'). 
        /// </summary>
        public int Precision
        {
            get { return m_precision; }
            set
            {
                m_precision = value;
                // Any negative value means 15 fractional places.
                int precision = (Precision > -1) ? Precision : 15;
                OutputFormat = "0.";
                // The first fractional place is mandatory and the rest are optional. Precision 3
                // gives "0.0##", so 2 shows as "2.0". Precision 0 gives "0.", which shows no
                // fractional digits.
                if (precision > 0)
                {
                    OutputFormat += '0';
                }
                for (int idx = 1; idx < precision; ++idx)
                {
                    OutputFormat += '#';
                }
            }
        }
        private string OutputFormat { get; set; }
        public override Double? TryParseToType(string valueToParse)
        {
            return TryParse(valueToParse, v =>
            {
                Double retVal;
                if (Double.TryParse(v, NumberStyles.Any, CultureInfo.CurrentCulture, out retVal))
                {
                    return retVal;
                }
                return null;
            });
        }

        public override Double ConvertToType(object value)
        {
            return Convert.ToDouble(value);
        }

        public override string TypedValueToString(Double value)
        {
            if (Precision > -1)
            {
                // Math.Round accepts only 0 to 15 digits, so a non-negative Precision must stay in
                // that range.
                value = Math.Round(value, Precision);
            }
            return value.ToString(OutputFormat, CultureInfo.CurrentCulture);
        }
    }
}
