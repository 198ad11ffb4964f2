using FOG.Common;
using System.Collections.Generic;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	/// <summary>
	/// Swaps a field's value for a synonym chosen by the value of another field in the same row.
	/// </summary>
	public class FieldDependentSynonymRule
	{
		/// <summary>
		/// Name of a field, which synonym is changed according to another field value
		/// </summary>
		public string FieldName
		{
			get;
			set;
		}

		/// <summary>
		/// Name of field, which value is used in order to change synonym of FieldName
		/// </summary>
		public string MasterFieldName
		{
			get;
			set;
		}

		/// <summary>
		/// key1: MasterFieldName value, key2: synonym to be substituded by
		/// </summary>
		public Dictionary<string, FOGStringSynonymDictionary<string>> Synonyms
		{
			get;
			set;
		}

		public FieldDependentSynonymRule(string fieldName, string masterFieldName, IEnumerable<DependencyRule> dependencyRules)
		{
			FieldName = fieldName;
			MasterFieldName = masterFieldName;
			Synonyms = new Dictionary<string, FOGStringSynonymDictionary<string>>();
			foreach (var item in dependencyRules)
			{
				// Dictionary.Add throws if two dependency rules share the same master field value.
				Synonyms.Add(item.MasterFieldValue, item.Synonyms);
			}
		}
	}
}
