using FOG.Common;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	/// <summary>
	/// Pairs a field name with the synonym dictionary used for that field; both values are stored
	/// as given, with no null checks.
	/// </summary>
	public class SynonymRule
	{
		/// <summary>
		/// Field name.
		/// </summary>
		public string FieldName { get; set; }
		/// <summary>
		/// Synonyms.
		/// </summary>
		public FOGStringSynonymDictionary<string> Synonyms { get; set; }
		/// <summary>
		/// Initializes a new instance of the <see cref="SynonymRule" /> class.
		/// </summary>
		/// <param name="fieldName">Field name.</param>
		/// <param name="synonyms">Synonyms.</param>
		public SynonymRule(string fieldName, FOGStringSynonymDictionary<string> synonyms)
		{
			FieldName = fieldName;
			Synonyms = synonyms;
		}
	}
}
