/*
 * Holds a created feature class and a list of original-to-validated field name pairs. It answers
 * lookups with a forward-only search that remembers its position between calls.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.Utilities {
	public class FeatureClassConstructionResult {

		private readonly List<string> m_originalNames = new List<string>();

		private readonly List<string> m_validatedNames = new List<string>();

		/// <summary>
		/// -1 means before the first pair, because the search increments before testing.
		/// </summary>
		private int m_searchIndex = -1;

		public IFeatureClass FeatureClass {
			get;
			set;
		}

		public void AddRenamings(IFields originalFields, IFields validatedFields) {
			// Pairs are matched by index, so both field sets must be in the same order; repeated
			// calls append more pairs.
			if(originalFields.FieldCount != validatedFields.FieldCount) {
				throw new ArgumentException("validated fields must contain exactly the same amount of fields as original", "validatedFields");
			}

			for(int fieldIndex = 0; fieldIndex < originalFields.FieldCount; fieldIndex++) {
				m_originalNames.Add(originalFields.get_Field(fieldIndex).Name);
				m_validatedNames.Add(validatedFields.get_Field(fieldIndex).Name);
			}
		}

		public string FindNextValidatedName(string originalName) {
			++m_searchIndex;
			// With originals A, B, A and validated A, B, A_1, searching "A" returns "A", then
			// "A_1", then null. After that every call returns null until ResetSearch.
			while(m_searchIndex < m_originalNames.Count) {
				if(m_originalNames[m_searchIndex] == originalName) {
					return m_validatedNames[m_searchIndex];
				}
				++m_searchIndex;
			}
			return null;
		}

		public void ResetSearch() {
			m_searchIndex = -1;
		}
	}
}
