/*
 * Pairs one master field value with the synonym dictionary used when the master field holds that
 * value.
 */
using FOG.Common;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	public class DependencyRule
	{
		public string MasterFieldValue
		{
			get;
			set;
		}

		public FOGStringSynonymDictionary<string> Synonyms
		{
			get;
			set;
		}

		public DependencyRule(string masterFieldValue, FOGStringSynonymDictionary<string> synonyms)
		{
			MasterFieldValue = masterFieldValue;
			Synonyms = synonyms;
		}
	}
}
