/*
 * Applies an import prefix per element through one ElementPrefixManager per element name, created
 * on first request and reused afterwards. Prefixing is on only while Prefix is non-empty. With
 * AddPrefixForExistingOnly set, only rows flagged as existing are processed. By default, manhole
 * and pipe IDs get the prefix. Pipes also rewrite their from and to manhole IDs through the
 * manhole ID synonyms, which are recorded as manholes are prefixed, so only manholes processed
 * earlier can be matched.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DataTransfer.PrefixManagement
{
	public class WorkspacePrefixManager
	{
		public bool Enabled
		{
			get
			{
				return !string.IsNullOrEmpty(Prefix);
			}
		}
		public string Prefix
		{
			get;
			private set;
		}
		public bool AddPrefixForExistingOnly
		{
			get;
			private set;
		}

		protected ElementPrefixManager ManholePrefixManager
		{
			get
			{
				return GetCorrespondingPrefixManager(FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME);
			}
		}
		protected ElementPrefixManager PipePrefixManager
		{
			get
			{
				return GetCorrespondingPrefixManager(FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME);
			}
		}

		public FOGStringSynonymDictionary<string> ManholeSynonyms
		{
			get
			{
				return ManholePrefixManager.IdSynonyms;
			}
		}

		public FOGStringSynonymDictionary<string> PipeSynonyms
		{
			get
			{
				return PipePrefixManager.IdSynonyms;
			}
		}

		private readonly Dictionary<string, ElementPrefixManager> m_prefixManagers = new Dictionary<string,ElementPrefixManager>();

		public WorkspacePrefixManager()
		{
			Prefix = string.Empty;
		}

		public WorkspacePrefixManager(IFogImportOptions importOptions)
		{
			// Unlike the parameterless constructor, Prefix here comes straight from the options
			// and may be null, which Enabled treats as off.
			SetImportOptions(importOptions);
		}

		public void SetImportOptions(IFogImportOptions importOptions)
		{
			Prefix = importOptions.Prefix;
			AddPrefixForExistingOnly = importOptions.AddPrefixForExistingOnly;
		}

		public void ProcessElement(IFogElement fogElement, IRowBuffer featureBuffer, bool elementExists)
		{
			if (!Enabled)
			{
				return;
			}
			if (!AddPrefixForExistingOnly || elementExists)
			{
				IPrefixManager currManager = GetCorrespondingPrefixManager(fogElement.InternalName);
				currManager.ProcessElement(fogElement, featureBuffer, Prefix);
			}
		}

		protected ElementPrefixManager GetCorrespondingPrefixManager(string fogElementName)
		{
			if (!m_prefixManagers.ContainsKey(fogElementName))
			{
				var prefixManager = CreateCorrespondingPrefixManager(fogElementName);
				m_prefixManagers.Add(fogElementName, prefixManager);
				return prefixManager;
			}
			else
			{
				return m_prefixManagers[fogElementName];
			}
		}

		protected virtual ElementPrefixManager CreateCorrespondingPrefixManager(string fogElementName)
		{
			//default prefix strategy. May be overriden
			if (fogElementName == FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME)
			{
				return new ElementPrefixManager
				{
					IndependentId = true
				};
			}
			if (fogElementName == FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME)
			{

				// Both rules share the manhole manager's IdSynonyms by reference, and reading
				// ManholeSynonyms creates that manager first if needed.
				return new ElementPrefixManager(new List<SynonymRule>
				{
					new SynonymRule(FOG.Interfaces.StructureConstants.Pipes.FROM_MANHOLE_ID, ManholeSynonyms),
					new SynonymRule(FOG.Interfaces.StructureConstants.Pipes.TO_MANHOLE_ID, ManholeSynonyms)
				})
					{
						IndependentId = true
					};
			}
			// Any other element gets a manager with no ID prefixing and no rules, so its rows are
			// left unchanged.
			return new ElementPrefixManager();
		}
	}
}
