using FOG.Common;
using FOG.Interfaces;
using System.Collections.Generic;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	/// <summary>
	/// Used in order to import prefix for different structure elements (see ImportPrefix)
	/// </summary>
	public class FieldDependentPrefixManager : ElementPrefixManager
	{
		private List<FieldDependentSynonymRule> m_fieldDependentSynonymRules;

		public FieldDependentPrefixManager(List<SynonymRule> synonymRules, List<FieldDependentSynonymRule> fieldDependentSynonyms)
			: base(synonymRules)
		{
			m_fieldDependentSynonymRules = fieldDependentSynonyms;
		}

		public override void ProcessElement(IFogElement fogElement, ESRI.ArcGIS.Geodatabase.IRowBuffer featureBuffer, string prefix)
		{
			// The base handles the ID prefix and plain synonym rules first; dependent rules then
			// see those results.
			base.ProcessElement(fogElement, featureBuffer, prefix);
			foreach (var dependentSynonym in m_fieldDependentSynonymRules)
			{
				string initialValue = fogElement.GetRowValue<string>(featureBuffer, dependentSynonym.FieldName);
				// The lookup table is picked by the current value of the master field; an empty
				// master value or one with no entry in Synonyms leaves the field unchanged.
				FOGStringSynonymDictionary<string> synonyms;
				if (!dependentSynonym.Synonyms.TryGetValue(fogElement.GetRowValue<string>(featureBuffer, dependentSynonym.MasterFieldName) ?? string.Empty, out synonyms))
				{
					continue;
				}
				initialValue = synonyms.GetByTypeSynonym(initialValue);
				if (!string.IsNullOrEmpty(initialValue))
				{
					fogElement.SetRowValue(featureBuffer, dependentSynonym.FieldName, initialValue);
				}
			}
		}
	}
}
