using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Interfaces
{
    /// <summary>
    /// The XmlEnum names fix the serialized text, so renaming a member does not change stored XML,
    /// but changing the attribute does.
    /// </summary>
    public enum SimulationResultsValueType
    {
        [XmlEnum("NumericRange")]
		NumericRange,
        [XmlEnum("UniqueValues")]
        UniqueValues,
        // other spellings the callers use
        UsualValues = NumericRange,
        Classified = NumericRange,
        Value = NumericRange,
        UniqueValue = UniqueValues,
        Categorical = UniqueValues,
        LossOfInformation = UniqueValues,
    }
}
