/*
 * Describes a typed table column that parses cell text with a supplied function and falls back to
 * a default value. TryParse wraps the typed TryParseInternal so callers receive an object.
 * ParseFunction must be set before any parse, or an InvalidOperationException is thrown.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects
{
    public class FogSpecialObjectTableColumnWithDefault<T> : IFogSpecialObjectTableColumn
    {

        public FogSpecialObjectTableColumnWithDefault(string name, string caption, T defaultValue)
        {
            Name = name;
            Caption = caption;
            // Taken from the generic argument, so a column built as int always reports
            // typeof(int).
            ValueType = typeof(T);
            DefaultValue = defaultValue;
            Units = string.Empty;
        }

        public T DefaultValue { get; private set; }
        public string Name { get; private set; }
        public string Caption { get; private set; }

        public string Units { get; set; }

        public bool IsReadOnly { get; set; }

        public Type ValueType { get; private set; }
        public Func<string, T> ParseFunction { get; set; }

        public bool TryParse(string cellValue, out object parsedValue)
        {
            // The default is written first, so a failed parse still hands back DefaultValue
            // together with false.
            parsedValue = DefaultValue;
            T typedValue;
            if (TryParseInternal(cellValue, out typedValue))
            {
                parsedValue = typedValue;
                return true;
            }
            return false;
        }

        protected virtual bool TryParseInternal(string cellValue, out T parsedValue)
        {
            if (ParseFunction == null) throw new InvalidOperationException("Parse function is not specified");

            parsedValue = DefaultValue;
            try
            {
                // Any exception from the parse function counts as failure: int.Parse on "abc"
                // gives false and the default.
                parsedValue = ParseFunction.Invoke(cellValue);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
