using System.Collections.Generic;
using System.Collections;

using ESRI.ArcGIS.Geodatabase;

using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Default convertation of source attribute to target via simple copying of records.
	/// </summary>
	public class FieldDataConverter : IFieldDataConverter
	{
		/// <summary>
		/// Default rule instance.
		/// </summary>
		private static readonly DefaultConvertingRule m_defaultRule = new DefaultConvertingRule();

		private readonly IFogField m_fogField;
		/// <summary>
		/// Keys are source field names, compared case-sensitively. All copy-rule entries share the
		/// single static default rule instance.
		/// </summary>
		private readonly Dictionary<string, DefaultConvertingRule> m_rules = new Dictionary<string, DefaultConvertingRule>();

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldDataConverter"/> class.
		/// </summary>
		/// <param name="fogField">The fog field to work with.</param>
		public FieldDataConverter(IFogField fogField)
		{
			m_fogField = fogField;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldDataConverter"/> class.
		/// </summary>
		/// <param name="fogField">The fog field to work with.</param>
		/// <param name="sourceFieldsandRules">Dictionary of comaptible field names to an object with the converting rule.
		/// Could be an instance of <see cref="IDictionary"/>, a value of 1, 2 or -1.
		/// In the first case a rule would be created for field value re-mapping.
		/// Dictionaries with values text and numeric are compatible with only sourse text and numeric data types correspondingly.
		/// Enumerable keys are the source values and enumerable values must be target values.
		/// For elements of values type numeric or text the convertation must be done on script, not on the attribute manager side.
		/// Therefore :
		/// Dictionary with textual values and numeric keys could be converted to text in FogBuildingLevel and FogElementCategory.
		/// Textual values and textual keys are compatible with FogElementCategory.
		/// Numeric values and numeric keys are compatible with FogBuildingLevel.
		/// 
		/// If value is one of the int, double, short or float then simple multiply by the value is applyed on the conversion process.
		/// If value is simply some object - copy rule is applyed for corresponding fields.</param>
		public FieldDataConverter(IFogField fogField, Dictionary<string, object> sourceFieldsandRules)
			: this(fogField)
		{
			// A boxed int, double, short or float becomes a multiplication rule. Other numeric
			// types, such as long or decimal, get the copy rule.
			foreach (var item in sourceFieldsandRules)
			{
				if (item.Value is IDictionary)
				{
					m_rules.Add(item.Key, new MappedValueConvertingRule((IDictionary)item.Value));
				}
				else if (item.Value is int || item.Value is double || item.Value is short || item.Value is float)
				{
					m_rules.Add(item.Key, new MultiplicationRule(item.Value));
				}
				else
				{
					m_rules.Add(item.Key, m_defaultRule);
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldDataConverter"/> class.
		/// </summary>
		/// <param name="fogField">The fog field to work with.</param>
		/// <param name="fields">The fields to consider while determening the appropriate field from Esri shape.</param>
		public FieldDataConverter(IFogField fogField, params string[] fields)
			: this(fogField)
		{
			if (fields != null)
			{
				for (int i = 0; i < fields.Length; i++)
				{
					// A null array leaves the converter with no rules. A duplicate name throws
					// ArgumentException from Add.
					m_rules.Add(fields[i], m_defaultRule);
				}
			}
		}

		#region IFieldDataConverter Members

		/// <summary>
		/// Gets the collection of fields corresponding to the field handled.
		/// </summary>
		public System.Collections.Generic.ICollection<string> CorrespondingFields { get { return m_rules.Keys; } }

		/// <summary>
		/// Converts the fields data from potential source to target.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="sourceField">The source field.</param>
		/// <param name="targetField">The target field.</param>
		/// <param name="tryToConvertValues">if set to <c>true</c> convertation with value type change must be performed if its appliable.</param>
		/// <returns>Resulting value.</returns>
		public object ConvertFieldValue(object value, IField sourceField, IField targetField, bool tryToConvertValues)
		{
			// The non-generic IDictionary indexer returns null for an unknown key instead of
			// throwing, so unmapped source fields fall back to the default copy rule.
			var rule = (DefaultConvertingRule)((IDictionary)m_rules)[sourceField.Name] ?? m_defaultRule;
			return rule.ConvertFieldValue(value, sourceField, targetField, tryToConvertValues);
		}

		/// <summary>
		/// A method used to quess the appropriate source field name for field content.
		/// </summary>
		/// <param name="fields">The source fields.</param>
		/// <returns>Appropriate source field index or <c>-1</c>, which is equal to no appropriate field.</returns>
		public int GetAppropriateFieldIndex(ESRI.ArcGIS.Geodatabase.IFields fields)
		{
			// With no fog field, no match is attempted.
			if (m_fogField == null) { return -1; }
			var tmp = new System.Collections.Generic.List<string>();
			for (int i = 0, cnt = fields.FieldCount; i < cnt; i++)
			{
				tmp.Add(fields.get_Field(i).Name);
			}
			return GetAppropriateFieldIndex(tmp);
		}

		/// <summary>
		/// A method used to quess the appropriate source field name for field content.
		/// </summary>
		/// <param name="fields">The source fields.</param>
		/// <returns>Appropriate source field index or <c>-1</c>, which is equal to no appropriate field.</returns>
		public int GetAppropriateFieldIndex(System.Collections.Generic.IList<string> fields)
		{
			// The search has three passes, in priority order. First, an exact match of a
			// configured name. Second, an exact match of the field's ESRIName. Third, a configured
			// name contained anywhere in a source name, ignoring case; for example, "LEVEL"
			// matches "BLDG_LEVEL_NO".
			int index;
			if (m_fogField != null)
			{
				var fieldNames = m_rules.Keys;
				foreach (var item in fieldNames)
				{
					if ((index = fields.IndexOf(item)) > -1)
					{
						return index;
					}
				}
				// The cast throws InvalidCastException if the fog field is not an IDbSetField.
				if ((index = fields.IndexOf(((IDbSetField)m_fogField).ESRIName)) > -1)
				{
					return index;
				}
				foreach (var item in fieldNames)
				{
					for (int i = 0; i < fields.Count; i++)
					{
						if (fields[i].IndexOf(item, System.StringComparison.CurrentCultureIgnoreCase) > -1)
						{
							return i;
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Adds the field.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="rule">The rule to use with the field data.</param>
		public void AddField(string fieldName, object rule)
		{
			// A field that is already present keeps its first rule, so later calls for the same
			// name are ignored.
			if (!m_rules.ContainsKey(fieldName))
			{
				if (rule is IDictionary)
				{
					m_rules.Add(fieldName, new MappedValueConvertingRule((IDictionary)rule));
				}
				else if (rule is int || rule is double || rule is short || rule is float)
				{
					m_rules.Add(fieldName, new MultiplicationRule(rule));
				}
				else
				{
					m_rules.Add(fieldName, m_defaultRule);
				}
			}
		}

		/// <summary>
		/// Adds the field.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		public void AddField(string fieldName)
		{
			if (!m_rules.ContainsKey(fieldName))
			{
				m_rules.Add(fieldName, m_defaultRule);
			}
		}

		#endregion
	}
}
