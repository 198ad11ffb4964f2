namespace FOG.Common.Controls
{
    /// <summary>
    /// The number type of a numeric control: parsing, formatting, range and validation of its text.
    /// </summary>
    public interface IFogNumericControlFormat
    {
        FogNumericControl.NumericType DataType { get; }

        /// <summary>The parsed value, or null when the text is no number of this type.</summary>
        object TryParse(string text);

        string ToString(object value);

        object Max { get; set; }

        object Min { get; set; }

        /// <summary>True when the text may still become a valid number while being typed.</summary>
        bool IsPossiblyValid(string text);

        /// <summary>True when the text is a valid number within the range.</summary>
        bool IsStrictlyValid(string text);
    }
}
