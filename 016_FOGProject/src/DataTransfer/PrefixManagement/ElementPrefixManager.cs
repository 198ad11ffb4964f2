using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	/// <summary>
	/// Used in order to import prefix for different structure elements (see ImportPrefix)
	/// </summary>
	public class ElementPrefixManager : IPrefixManager
	{
		/// <summary>
		/// If TRUE, import prefix is appended BEFORE all other data in ID field. Is used in Edge module. If FALSE handling is defined by SynonymRules ot another manager logic
		/// </summary>
		public bool IndependentId
		{
			get;
			set;
		}
		private readonly List<SynonymRule> m_synonymRules;
		public FOGStringSynonymDictionary<string> IdSynonyms
		{
			get;
			private set;
		}

		public ElementPrefixManager(List<SynonymRule> synonymRules)
		{
			IdSynonyms = new FOGStringSynonymDictionary<string>(true);
			m_synonymRules = synonymRules;
		}


		public ElementPrefixManager()
		{
			IdSynonyms = new FOGStringSynonymDictionary<string>(true);
			m_synonymRules = new List<SynonymRule>();
		}

		/// <summary>
		/// Does nothing when the prefix is null or empty, so IDs and synonym fields stay as read.
		/// </summary>
		public virtual void ProcessElement(IFogElement fogElement, IRowBuffer featureBuffer, string prefix)
		{
			if (string.IsNullOrEmpty(prefix))
			{
				return;
			}
			if (IndependentId)
			{
				var prevId = fogElement.GetRowValue<string>(featureBuffer, fogElement.Fields.IDField.InternalName);
				// The new ID is cut to the ID field's length so the write cannot overflow the
				// field; for example, prefix "AB" on "12345" in a 6-character field gives
				// "AB1234".
				var prefixedLength = featureBuffer.Fields.get_Field(fogElement.Fields.IDField.ESRIIndex).Length;
				string newId = prefix + prevId;
				if (newId.Length > prefixedLength)
				{
					newId = newId.Substring(0, prefixedLength);
				}
				// Records the old-to-new ID mapping so other elements can rewrite their references
				// to this one.
				IdSynonyms.Add(prevId, newId);
				fogElement.SetRowValue(featureBuffer, fogElement.Fields.IDField.InternalName, newId);
			}
			// Synonym rules run after the ID change and only overwrite a field when a non-empty
			// substitute is found.
			foreach (var item in m_synonymRules)
			{
				string initialValue = fogElement.GetRowValue<string>(featureBuffer, item.FieldName);
				initialValue = item.Synonyms.GetByTypeSynonym(initialValue);
				if (!string.IsNullOrEmpty(initialValue))
				{
					fogElement.SetRowValue(featureBuffer, item.FieldName, initialValue);
				}
			}
		}
	}
}
