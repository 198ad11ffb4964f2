/*
 * Describes how one whitespace-separated token of a section data line becomes a typed value for a
 * named target field. Each field carries a type, a maximum text length, a default value and an
 * optional keyword. ParseFieldValue trims the token and converts it by type, turning booleans into
 * -1 or 0 and time expressions into whole seconds. It returns DefaultValue whenever the token is
 * empty or cannot be converted. A field can also hold embedded fields keyed by target name: a line
 * parser matches a token against an embedded field's Key and parses the token after it with that
 * field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.ExportImport.InpFile
{
    internal sealed class EpanetInpImportField
    {
        #region Fields

        /// <summary>
        /// Maximum length kept for String and UKNOWN values; zero or a negative value, such as the
        /// -1 passed by text sections, disables truncation.
        /// </summary>
        private readonly int m_fieldLength = -1;

        #endregion Fields

        public EpanetInpImportField(string fogFieldName, int fieldLength, StructureFieldType structureFieldType, object defaultValue = null, string key = null, params EpanetInpImportField[] embeddedFields)
        {
            FOGFieldName = fogFieldName;
            m_fieldLength = fieldLength;
            StructureFieldType = structureFieldType;
            DefaultValue = defaultValue;
            Key = key;
            // A null array leaves EmbeddedFields null, so HasEmbeddedFields reports false and line
            // parsers treat this field as a plain positional value.
            if (embeddedFields != null)
            {
                EmbeddedFields = new Dictionary<string, EpanetInpImportField>(StringComparer.OrdinalIgnoreCase);
                foreach (EpanetInpImportField field in embeddedFields)
                {
                    // Embedded fields without a target name are dropped, and for names that repeat
                    // (compared ignoring case) only the first is kept.
                    if (String.IsNullOrEmpty(field.FOGFieldName) == false &&
                        EmbeddedFields.ContainsKey(field.FOGFieldName) == false)
                        EmbeddedFields.Add(field.FOGFieldName, field);
                }
            }
        }

        public IDictionary<string, EpanetInpImportField> EmbeddedFields { get; private set; }

        public bool HasEmbeddedFields
        {
            get { return (EmbeddedFields != null && EmbeddedFields.Count > 0); }
        }

        public StructureFieldType StructureFieldType { get; private set; }
       
        public object DefaultValue { get; private set; }
        public string FOGFieldName { get; private set; }
        public string Key { get; private set; } 

        /// <summary>
        /// Parses with the field's own StructureFieldType; the overload below lets a caller pick
        /// another type while keeping this field's length limit and default.
        /// </summary>
        public object ParseFieldValue(string value)
        {
            return ParseFieldValue(value, this.StructureFieldType);
        }

        public object ParseFieldValue(string value, StructureFieldType structureFieldType)
        {
            // Null or empty input returns DefaultValue directly; whitespace-only input trims to an
            // empty string, which the String case returns as is while every other type falls back
            // to DefaultValue.
            if (String.IsNullOrEmpty(value) == false)
            {
                value = value.Trim();
                switch (structureFieldType)
                {
                    // Boolean.TryParse accepts only true or false text, ignoring case; the result
                    // is boxed as int -1 or 0, not bool, and numeric text such as 1 yields
                    // DefaultValue.
                    case StructureFieldType.Bit:
                        bool bValue;
                        if (Boolean.TryParse(value, out bValue))
                            return bValue ? -1 /*VB true*/ : 0 /*VB false*/;
                        break;

                    case StructureFieldType.Short:
                        short sValue;
                        if (Int16.TryParse(value, out sValue))
                            return sValue;
                        break;

                    case StructureFieldType.Long:
                        int lValue;
                        if (Int32.TryParse(value, out lValue))
                            return lValue;
                        break;

                    case StructureFieldType.Double:
                        double dValue;
                        // Invariant culture is tried first so 1.5 always reads as one and a half;
                        // the current culture is a fallback for text that only parses with local
                        // separators.
                        if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ||
                            Double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
                            return dValue;
                        break;

                    case StructureFieldType.DateTime:
                        try
                        {
                            string[] tokens = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            if (tokens.Length == 1)
                            {
                                string[] timeTokens = tokens[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                // A bare number is hours: 13.5 gives 13.5 × 3600 = 48600 seconds.
                                if (timeTokens.Length == 1 /*hours in 24h format - e.g. 13 or 13.5*/)
                                {
                                    TimeSpan tH = TimeSpan.FromHours(Convert.ToDouble(timeTokens[0], CultureInfo.InvariantCulture));
                                    return Convert.ToInt32(tH.TotalSeconds);
                                }
                                else if (timeTokens.Length > 1 /*time = hh:mm(:ss) in 24h format*/)
                                {
                                    // For 1:30:15 this adds 3600 + 1800 + 15 = 5415 seconds; with
                                    // only two parts, as in 1:30, seconds count as zero and the
                                    // result is 5400.
                                    TimeSpan tH = TimeSpan.FromHours(Convert.ToDouble(timeTokens[0], CultureInfo.InvariantCulture));
                                    TimeSpan tM = TimeSpan.FromMinutes(Convert.ToDouble(timeTokens[1], CultureInfo.InvariantCulture));
                                    TimeSpan tS = timeTokens.Length == 3 ? TimeSpan.FromSeconds(Convert.ToDouble(timeTokens[2], CultureInfo.InvariantCulture)) : TimeSpan.Zero;
                                    return Convert.ToInt32((tH + tM + tS).TotalSeconds);
                                }

                            }
                            else if (tokens.Length == 2)
                            {
                                // The second token is a unit, matched after ToLower: 2 hrs gives
                                // 7200, 30 min gives 1800, 1 days gives 86400.
                                switch (tokens[1].ToLower())
                                {
                                    case "am":
                                    case "pm":
                                        // The number and am or pm are joined without a space and
                                        // parsed with the invariant culture; only the time of day
                                        // is kept, in seconds.
                                        DateTime dT = DateTime.Parse(tokens[0] + tokens[1], CultureInfo.InvariantCulture);
                                        TimeSpan time = dT.TimeOfDay;
                                        return Convert.ToInt32(time.TotalSeconds);

                                    case "hrs":
                                    case "hours":
                                        TimeSpan tH = TimeSpan.FromHours(Convert.ToDouble(tokens[0], CultureInfo.InvariantCulture));
                                        return Convert.ToInt32(tH.TotalSeconds);
                                    case "min":
                                        TimeSpan tM = TimeSpan.FromMinutes(Convert.ToDouble(tokens[0], CultureInfo.InvariantCulture));
                                        return Convert.ToInt32(tM.TotalSeconds);
                                    case "sec":
                                        // Seconds are converted directly, so fractional text such
                                        // as 1.5 throws here and ends as DefaultValue.
                                        return Convert.ToInt32(tokens[0]);
                                    case "days":
                                        return Convert.ToInt32(TimeSpan.FromDays(Convert.ToDouble(tokens[0], CultureInfo.InvariantCulture)).TotalSeconds);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            /* ignore */
                        }
                        // Reached when a unit is unrecognised, three or more tokens are given, or
                        // a conversion threw; the method then returns DefaultValue.
                        break;

                    case StructureFieldType.String:
                    case StructureFieldType.UKNOWN:
                        // Truncation keeps the first m_fieldLength characters: with length 3,
                        // NODE12 becomes NOD.
                        if (m_fieldLength > 0 && value.Length > m_fieldLength)
                        {
                            value = value.Substring(0, m_fieldLength);
                        }
                        return value;
                }
            }
            return DefaultValue;
        }
    }
}
