/*
 * Describes typed grid columns. Each one holds a name, a caption, units (defaulting to a resource
 * unit string), a read-only flag and the value type, and turns cell text into a value of that type
 * through ParseFunction. TryParse wraps ParseFunction so that any exception from it becomes a
 * false result, while a missing ParseFunction still throws. Each subclass sets its parser in the
 * constructor: text passes through unchanged, numbers are tried in the current culture and then
 * the invariant culture and clamped to MinValue/MaxValue, and time span, date and boolean values
 * use the framework TryParse methods, throwing ArgumentException on failure.
 */
using System;
using System.Globalization;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.GUI.DataGrid
{
    public class FogSpecialObjectTableColumn<TValue> : IFogSpecialObjectTableColumn
    {
        public FogSpecialObjectTableColumn(string name, string caption)
        {
            Name = name;
            Caption = caption;
            Units = Resources.UNIT_M;
            ValueType = typeof(TValue);
        }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        public string Units { get; set; }

        public bool IsReadOnly { get; set; }

        public Type ValueType { get; private set; }
        
        public bool TryParse(string cellValue, out object parsedValue)
        {
            // On failure the caller gets default(TValue) boxed: 0 for int, false for bool, null
            // for string.
            parsedValue = default(TValue);
            TValue valueCasted;
            if (TryParseInternal(cellValue, out valueCasted))
            {
                parsedValue = valueCasted;
                return true;
            }
            return false;
        }

        public Func<string, TValue> ParseFunction { get; set; }

        /// <summary>
        /// The bare catch turns every exception from ParseFunction, not only ArgumentException,
        /// into false, with parsedValue left at default.
        /// </summary>
        private bool TryParseInternal(string cellValue, out TValue parsedValue)
        {
            if (ParseFunction == null)
            {
                // This check sits outside the try, so a column without a parser throws instead of
                // reporting an ordinary parse failure.
                throw new InvalidOperationException("Parse function is not specified");
            }

            parsedValue = default(TValue);
            try
            {
                parsedValue = ParseFunction.Invoke(cellValue);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// These helpers have the shape ParseFunction expects: they return the value or throw, and
        /// TryParseInternal turns the throw into false.
        /// </summary>
        public TimeSpan ParseTimeSpanValues(string cellValue)
        {
            TimeSpan timespan;
            if (TimeSpan.TryParse(cellValue, out timespan))
            {
                return timespan;
            }
            throw new ArgumentException();
        }

        public DateTime ParseDateTimeValues(string cellValue)
        {
            DateTime datetime;
            // The user's own format is tried first, and text that only fits the invariant culture
            // still parses; surrounding whitespace is allowed in both attempts.
            if (DateTime.TryParse(cellValue, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out datetime) 
                || DateTime.TryParse(cellValue, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out datetime))
            {
                return datetime;
            }
            throw new ArgumentException();
        }
        public bool ParseBooleanValues(string cellValue)
        {
            bool result;
            if (Boolean.TryParse(cellValue, out result))
            {
                return result;
            }
            throw new ArgumentException();
        }
    }

    public class FogSpecialObjectTableStringColumn : FogSpecialObjectTableColumn<string>, IFogSpecialObjectTableColumnWithLookup
    {
        public FogSpecialObjectTableStringColumn() : this(String.Empty, String.Empty)
        {
        }

        public FogSpecialObjectTableStringColumn(string name, string caption) : base(name, caption)
        {
            // Identity parser, so any text, including an empty string, parses successfully.
            ParseFunction = (text => text);
        }

        public IFogSpecialObjectTableColumnLookup Lookup { get; set; }
    }

    public class FogSpecialObjectTableDoubleColumn : FogSpecialObjectTableColumn<double>
    {
        public FogSpecialObjectTableDoubleColumn()
            : this(string.Empty, string.Empty)
        {
            Initialize();
        }

        public FogSpecialObjectTableDoubleColumn(string name, string caption)
            : base(name, caption)
        {
            Initialize();
        }

        /// <summary>
        /// Default bounds are the Int32 range even for doubles, so unless MinValue or MaxValue is
        /// changed, "3e9" is clamped to 2147483647.
        /// </summary>
        private void Initialize()
        {
            ParseFunction = ParseDoubleValues;
            MinValue = Int32.MinValue;
            MaxValue = Int32.MaxValue;
        }

        /// <summary>
        /// Out-of-range values are clamped, not rejected: with MinValue 0 and MaxValue 100, "150"
        /// becomes 100 and "-5" becomes 0.
        /// </summary>
        private double ParseDoubleValues(string cellValue)
        {
            double integer = ParseDoubleValuesWithoutLimitation(cellValue);
            if (integer < MinValue)
                integer = MinValue;
            if (integer > MaxValue)
                integer = MaxValue;
            return integer;
        }

        private double ParseDoubleValuesWithoutLimitation(string cellValue)
        {
            double result;
            // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
            // separators. Under a comma-decimal culture "1,5" reads as 1.5 in the first attempt,
            // and "1.5" fails there but then parses as 1.5 in the invariant attempt.
            if (Double.TryParse(cellValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result) || Double.TryParse(cellValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            throw new ArgumentException();
        }

        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }    
    
    public class FogSpecialObjectTableIntegerColumn : FogSpecialObjectTableColumn<int>
    {
        public FogSpecialObjectTableIntegerColumn() : this(String.Empty, String.Empty)
        {
            Initialize();
        }

        public FogSpecialObjectTableIntegerColumn(string name, string caption) : base(name, caption)
        {
            Initialize();
        }

        private void Initialize()
        {
            ParseFunction = ParseIntegerValues;
            MinValue = Int32.MinValue;
            MaxValue = Int32.MaxValue;
        }

        /// <summary>
        /// Clamps the same way as the double column; the default bounds cover every int, so by
        /// default nothing is clamped.
        /// </summary>
        private int ParseIntegerValues(string cellValue)
        {
            int integer = ParseIntegerValuesWithoutLimitation(cellValue);
            if (integer < MinValue)
                integer = MinValue;
            if (integer > MaxValue)
                integer = MaxValue;
            return integer;
        }

        private int ParseIntegerValuesWithoutLimitation(string cellValue)
        {
            int result;
            // NumberStyles.Integer allows whitespace and a leading sign only, so "1.0" and "1,000"
            // fail in both cultures and throw.
            if (Int32.TryParse(cellValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out result) || Int32.TryParse(cellValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            throw new ArgumentException();
        }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
    }

    public class FogSpecialObjectTableTimeSpanColumn : FogSpecialObjectTableColumn<TimeSpan>
    {
        public FogSpecialObjectTableTimeSpanColumn() : this(String.Empty, String.Empty)
        {
        }

        public FogSpecialObjectTableTimeSpanColumn(string name, string caption) : base(name, caption)
        {
            ParseFunction = ParseTimeSpanValues;
        }
    }

    public class FogSpecialObjectTableDateTimeColumn : FogSpecialObjectTableColumn<DateTime>, IFogSpecialObjectTableColumnFormatProvider
    {
        public FogSpecialObjectTableDateTimeColumn()
            : this(String.Empty, String.Empty)
        {
        }

        public FogSpecialObjectTableDateTimeColumn(string name, string caption)
            : base(name, caption)
        {
            ParseFunction = ParseDateTimeValues;
        }

        /// <summary>
        /// Only stored here; ParseDateTimeValues does not read it.
        /// </summary>
        public String CustomFormat { get; set; }
    }

    public class FogSpecialObjectTableBooleanColumn : FogSpecialObjectTableColumn<bool>
    {
        public FogSpecialObjectTableBooleanColumn()
            : this(String.Empty, String.Empty)
        {
        }

        public FogSpecialObjectTableBooleanColumn(string name, string caption)
            : base(name, caption)
        {
            ParseFunction = ParseBooleanValues;
        }
    }
}
