/*
 * Writes the EPANET options section from the first row of the simulation table. The constructor
 * maps each INP option keyword, padded to 21 characters, to one simulation field (QUALITY to
 * three) and sets an unfiltered query on that table. GetSectionText builds the query filter, reads
 * the rows and writes one keyword and value line for each non-empty option, in field order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet {
	internal sealed class ExportedOptionSection : ExportedSection {
		#region Constructors

		public ExportedOptionSection(ICalveNia calveNia)
			: base(calveNia, InputSections.Options, EpanetStructureConstants.Simulation.ELEMENT_NAME,
			new FOGEpanetInpField("UNITS", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.UNITS)),
			new FOGEpanetInpField("HEADLOSS", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.HEAD_LOSS)),
			new FOGEpanetInpField("SPECIFIC GRAVITY", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.SPECIFIC_GRAVITY)),
			new FOGEpanetInpField("VISCOSITY", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.VISCOSITY)),
			new FOGEpanetInpField("TRIALS", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.TRIALS)),
			new FOGEpanetInpField("ACCURACY", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.ACCURACY)),
			new FOGEpanetInpField("UNBALANCED", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.UNBALANCED)),
			new FOGEpanetInpField("PATTERN", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PATTERN)),
			new FOGEpanetInpField("DEMAND MULTIPLIER", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.DEMAND_MULTIPLIER)),
			new FOGEpanetInpField("EMITTER EXPONENT", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.EMITTER_EXPONENT)),
			new FOGEpanetInpField("QUALITY", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.QUALITY),
				new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.TRACE_NODE_ID),
				new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.MASS_UNIT)),
			new FOGEpanetInpField("DIFFUSIVITY", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.DIFFUSITIVITY)),
			new FOGEpanetInpField("TOLERANCE", 21, new KeyValuePair<string, string>(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.TOLERANCE))) {
			// The caption flag is turned off for this section, and GetSectionText adds no caption
			// line of its own.
			WriteSectionCaption = false;
			m_queryFiltersData.Clear();
			m_queryFiltersData.Add(EpanetStructureConstants.Simulation.ELEMENT_NAME,
				new ExportedSection.QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME, null, null));
		}

		#endregion

		#region Public methods

		public override string GetSectionText() {
			StringBuilder sbText = new StringBuilder();
			// The query filter is built before the main table's values are read.
			CreateQueryFilter();
			IList<IDictionary<string,string>> exportedValues = GetTableValues(MainTableName);
			//we excpect only the first row to be necessary
			if (exportedValues.Count > 0) {
				IDictionary<string, string> firstRow = exportedValues[0];
				// The first mapped field name of each option is the key into the row; options
				// whose key is missing or whose value is empty produce no line.
				foreach (FOGEpanetInpField field in m_inpFields) {
					IList<string> epanetFields = field.FOGTableFieldsNames[MainTableName];
					string epanetIdentityField = epanetFields[0];
					if (firstRow.ContainsKey(epanetIdentityField)) {
						string value = firstRow[epanetIdentityField];
						if (!string.IsNullOrEmpty(value)) {
							// A value equal to CONTINUE, ignoring case, gets " 10" appended, so
							// CONTINUE becomes CONTINUE 10.
							if (string.Compare("CONTINUE", value, true) == 0) {
								value += " 10";
							}
							// Example: UNITS with value LPS gives a space, UNITS padded to 21
							// characters, a tab and then LPS.
							sbText.AppendFormat(" {0}\t{1}", field.Alias.PadRight(field.Length), value);
							// Only QUALITY maps several fields. qual re-reads the stored value, so
							// the CONTINUE suffix does not affect it. The value trace appends the
							// second field (trace node id), and chemical or none append the third
							// (mass unit); e.g. trace with node N7 ends the line with trace N7.
							if (epanetFields.Count > 1) {
								string qual = firstRow[epanetIdentityField];
								if (string.Equals(qual, "trace", StringComparison.OrdinalIgnoreCase)) {
									sbText.Append(" " + firstRow[epanetFields[1]]);
								} else if (string.Equals(qual, "chemical", StringComparison.OrdinalIgnoreCase) || string.Equals(qual, "none", StringComparison.OrdinalIgnoreCase)) {
									sbText.Append(" " + firstRow[epanetFields[2]]);
								}
							}
							sbText.AppendLine();
						}
					}
				}
			}
			return sbText.ToString();
		}
		#endregion
	}
}
