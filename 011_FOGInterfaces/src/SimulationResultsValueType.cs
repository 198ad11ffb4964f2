/*
 * Whether results are shown as numeric ranges or as unique values. Only the two base members carry
 * XmlEnum names; the other names share their values.
 */
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Interfaces
{
    public enum SimulationResultsValueType
    {
        [XmlEnum("NumericRange")]
		NumericRange,
        [XmlEnum("UniqueValues")]
        UniqueValues,
        // other spellings the callers use
        [XmlIgnore] UsualValues = NumericRange,
        [XmlIgnore] Classified = NumericRange,
        [XmlIgnore] Value = NumericRange,
        [XmlIgnore] UniqueValue = UniqueValues,
        [XmlIgnore] Categorical = UniqueValues,
        [XmlIgnore] LossOfInformation = UniqueValues,
    }
}
