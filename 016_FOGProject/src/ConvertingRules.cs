/*
 * Converts a value read from a source geodatabase field into a value that fits a target field.
 * DefaultConvertingRule.ConvertFieldValue first tries a domain lookup for string sources. Next it
 * passes same-type values through, or coerces them with the static ConvertValue when conversion is
 * allowed. It then truncates strings to the target length and falls back to the target default.
 * MappedValueConvertingRule swaps the value through a lookup table, and MultiplicationRule scales
 * it by a fixed factor. Both then hand the result to ConvertValue and skip the domain lookup and
 * the conversion flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Utilities.Mapping;
using FOG.Common.Utilities;

namespace FOG.Project
{
    /// <summary>
    /// Base rule whose ConvertFieldValue is virtual so per-field rules can replace the whole
    /// conversion while reusing the static ConvertValue.
    /// </summary>
    public class DefaultConvertingRule
    {
        #region methods
        public virtual object ConvertFieldValue(object value, IField sourceField, IField targetField, bool tryToConvertValues)
        {
            object val = null;
            // A domain lookup by name is tried only when the source is a string and the target has
            // a domain; a non-null result skips the type checks below.
            if (targetField.Domain != null && sourceField.Type == esriFieldType.esriFieldTypeString)
            {
                val = GdbUtils.GetDomainValueByName(value as string, targetField.Domain, true);
            }

            if (val == null)
            {
                // When the types differ and tryToConvertValues is false, val stays null, so the
                // value is dropped and only the default-value step below can fill it.
                if (sourceField.Type != targetField.Type)
                {
                    if (tryToConvertValues)
                    {
                        val = ConvertValue(value, targetField);
                    }
                }
                else
                {
                    val = value;
                }
            }

            // Truncation runs only when the source's declared length exceeds the target's; for
            // example, with source length 100 and target length 50, a 70-character value keeps its
            // first 50 characters.
            if (val != null && targetField.Type == esriFieldType.esriFieldTypeString && sourceField.Length > targetField.Length)
            {
                string strVal = val.ToString();
                if (strVal.Length > targetField.Length)
                    val = strVal.Substring(0, targetField.Length);
            }

            // A null result is replaced by the target field's default only when that default is
            // itself non-null; otherwise null is returned.
            if (CommonUtils.IsNull(val) && !CommonUtils.IsNull(targetField.DefaultValue))
            {
                val = targetField.DefaultValue;
            }

            return val;
        }

        /// <summary>
        /// Only IConvertible values are converted; any other value leaves val null. Blank or
        /// whitespace-only strings also become null rather than failing to parse.
        /// </summary>
        public static object ConvertValue(object value, IField targetField)
        {
            object val = null;
            if (value is IConvertible)
            {
                // string to int/bool etc.
                if (value is string && ((string)value).Trim().Length == 0)
                    val = null;
                else
                {
                    switch (targetField.Type)
                    {
                        case esriFieldType.esriFieldTypeDate:
                            val = Convert.ChangeType(value, TypeCode.DateTime);
                            break;
                        case esriFieldType.esriFieldTypeInteger:
                        case esriFieldType.esriFieldTypeSingle:
                        case esriFieldType.esriFieldTypeDouble:
                            // The strings "true" and "false", matched case-insensitively with the
                            // current culture, become 1 and 0 before the numeric conversion; for
                            // example, "True" into a Double field gives 1.0.
                            if (value is string)
                            {
                                if (string.Equals((string)value, bool.TrueString, StringComparison.CurrentCultureIgnoreCase))
                                    val = 1;
                                else if (string.Equals((string)value, bool.FalseString, StringComparison.CurrentCultureIgnoreCase))
                                    val = 0;
                            }

                            // source is the mapped 1 or 0 when the boolean text matched, and the
                            // original value otherwise.
                            object source = val ?? value;
                            if (targetField.Type == esriFieldType.esriFieldTypeDouble)
                            {
                                val = Convert.ChangeType(source, TypeCode.Double);
                            }
                            else if (targetField.Type == esriFieldType.esriFieldTypeSingle)
                            {
                                val = Convert.ChangeType(source, TypeCode.Single);
                            }
                            else if (targetField.Type == esriFieldType.esriFieldTypeInteger)
                            {
                                // Integer targets go through FogValuesConverter.ToInteger instead
                                // of Convert.ChangeType.
                                val = FogValuesConverter.ToInteger(source, -1);
                            }
                            break;
                        // Small-integer targets store true as -1 and false as 0, both for bool
                        // values and for the strings "true" and "false"; any other string goes
                        // through FogValuesConverter.ToShort.
                        case esriFieldType.esriFieldTypeSmallInteger:
                            if (value is string)
                            {
                                if (string.Equals((string)value, bool.TrueString, StringComparison.CurrentCultureIgnoreCase))
                                    val = (short)(-1);
                                else if (string.Equals((string)value, bool.FalseString, StringComparison.CurrentCultureIgnoreCase))
                                    val = (short)0;
                                else
                                    val = FogValuesConverter.ToShort(value, 0);
                            }
                            else if (value is bool)
                            {
                                val = (short)(((bool)value) ? -1 : 0);
                            }
                            else
                            {
                                val = Convert.ChangeType(value, TypeCode.Int16);
                            }

                            break;
                        case esriFieldType.esriFieldTypeOID:
                            val = Convert.ChangeType(value, TypeCode.Int32);
                            break;
                        // The converted string is cut to the target length; for example, a
                        // 12-character result for a length-10 field keeps its first 10 characters.
                        case esriFieldType.esriFieldTypeString:
                            val = Convert.ChangeType(value, TypeCode.String);
                            if (val != null)
                            {
                                if (targetField.Length < (val as string).Length)
                                {
                                    val = (val as string).Substring(0, targetField.Length);
                                }
                            }
                            break;
                        // Target types not listed here, such as geometry, produce null.
                        default:
                            val = null;
                            break;
                    }
                }
            }

            // For a non-nullable target, a null result is replaced by the field default, even if
            // that default is itself null.
            if (CommonUtils.IsNull(val) && !targetField.IsNullable)
            {
                val = targetField.DefaultValue;
            }

            return val;
        }

        #endregion methods
    }

    /// <summary>
    /// Rule that maps each incoming value through a fixed lookup table before converting it to the
    /// target type.
    /// </summary>
    class MappedValueConvertingRule : DefaultConvertingRule
    {
        #region Fields (1)

        /// <summary>
        /// Private copy of the caller's mapping, so later changes to the caller's dictionary have
        /// no effect here.
        /// </summary>
        private Dictionary<Object, Object> m_mapping = new Dictionary<object, object>();

        #endregion Fields

        #region Constructors (1)

        public MappedValueConvertingRule(IDictionary mapping)
        {
            if (mapping == null)
                throw new ArgumentNullException("mapping");
            // Dictionary.Add throws if a key is null or repeated.
            foreach (DictionaryEntry item in mapping)
            {
                m_mapping.Add(item.Key, item.Value);
            }
        }

        #endregion Constructors


        #region Methods (1)

        // Public Methods (1)

        public override object ConvertFieldValue(object value, IField sourceField, IField targetField, bool tryToConvertValues)
        {
            // A null value becomes the target default. Any other value is looked up through the
            // non-generic IDictionary indexer, which returns null for a missing key instead of
            // throwing. An unmapped value therefore ends up null, or the default for a
            // non-nullable field.
            return ConvertValue(value == null ? targetField.DefaultValue : ((IDictionary)m_mapping)[value], targetField);
        }

        #endregion Methods
    }

    /// <summary>
    /// Rule that multiplies a numeric value by a constant factor before converting it to the target
    /// type.
    /// </summary>
    class MultiplicationRule : DefaultConvertingRule
    {
        #region Fields (1)

        /// <summary>
        /// Set once in the constructor; defaults to 1.0 when the factor cannot be read.
        /// </summary>
        private double m_factor;

        #endregion Fields

        #region Constructors (1)

        public MultiplicationRule(object factor)
        {
            if (factor is IConvertible)
            {
                try
                {
                    m_factor = Convert.ToDouble(factor);
                }
                catch
                {
                    m_factor = 1.0;
                }
            }
            else
                m_factor = 1.0;
        }

        #endregion Constructors


        #region Methods (1)

        // Public Methods (1)

        public override object ConvertFieldValue(object value, IField sourceField, IField targetField, bool tryToConvertValues)
        {
            double fieldValue;
            try
            {
                fieldValue = Convert.ToDouble(value);

            }
            catch
            {
                fieldValue = 0;
            }
            // For example, factor 0.001 and value 2500 give 2.5. ConvertValue then turns that into
            // the target type, such as the string "2.5" for a text field.
            fieldValue = fieldValue * m_factor;
            return ConvertValue(fieldValue, targetField);
        }

        #endregion Methods
    }
}
