/*
 * Reads the energy section into one dictionary per line, keyed by FOG field name, and writes the
 * values onto the first row of the simulation table. ParseLine matches a line either to a global
 * setting, through the second token, or to a pump-level setting, through the embedded fields of
 * the Pump_ field. Each call appends its dictionary to m_parsedSection, even when nothing matched.
 * GetValues merges those dictionaries for other sections, nesting pump values by pump id, while
 * ImportSection writes each parsed pair directly onto the row.
 */
using System;
using System.Collections.Generic;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.Exceptions;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class ImportedEnergySection : EpanetInpImportSection
	{
		/// <summary>
		/// The fifth argument of each field is the key ParseLine compares against the line's
		/// tokens. The Pump_ field carries the pump-level Price, Pattern and Efficiency fields as
		/// embedded fields, which are searched only for lines that start with Pump.
		/// </summary>
		public ImportedEnergySection(ICalveNia project)
			: base(project,
				// Global Demand Charge
				new EpanetInpImportField(EpanetStructureConstants.Simulation.GLOBAL_PRICE,
					-1,
					StructureFieldType.Double,
					0.0,
					"Price",
					null),
				// Global energy
				new EpanetInpImportField(EpanetStructureConstants.Simulation.GLOBAL_PATTERN,
					-1,
					StructureFieldType.String,
					null,
					"Pattern",
					null),
				new EpanetInpImportField(EpanetStructureConstants.Simulation.GLOBAL_EFFICIENCY,
					-1,
					StructureFieldType.Short,
					75,
					"Efficiency",
					null),
				new EpanetInpImportField("Pump_", 
					32, 
					StructureFieldType.String, 
					null,
					"Pump",
					// gather pump specific properties.
					new EpanetInpImportField(EpanetStructureConstants.Pumps.ENERGY_PRICE,
					-1,
					StructureFieldType.Double,
					null,
					"Price",
					null),
				new EpanetInpImportField(
					EpanetStructureConstants.Pumps.PRICE_PATTERN,
					-1,
					StructureFieldType.String,
					null,
					"Pattern",
					null),
				new EpanetInpImportField(
					EpanetStructureConstants.Pumps.EFFICIENCY_CURVE,
					-1,
					StructureFieldType.String,
					null,
					"Efficiency",
					null)
				),
				new EpanetInpImportField(EpanetStructureConstants.Simulation.DEMAND_CHARGE,
					-1,
					StructureFieldType.Double,
					null,
					"Charge",
					null)
				)
		{
			FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
			SectionType = InputSections.Energy;
		}

		public override int ProcessorStepsRequired
		{
			get { return 0; }
		}

		protected override void ParseLine(string line)
		{
			// we could do two things.  We could 1) parse the whole line i.e. splitting everything at the whitespace.
			// 2) look for elements i.e. specify which key X has a value of Y or ask if there is a value for key Z.
			if (line.StartsWith(";"))
			{
				// A whole-line comment returns before anything is appended, unlike a blank line.
				return;
			}

			Dictionary<string, object> newVals = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

			// get rid of any trailing comments.
			int commentIndex = line.IndexOf(';');
			// An index of 0 cannot occur here because such lines already returned above, so only a
			// trailing comment is cut.
			if(commentIndex > 0)
			{
				line = line.Substring(0, commentIndex);
			}
			// split on any white space.
			string[] vals = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// A blank line yields no tokens and still appends an empty dictionary below.
			if (vals.Length > 0)
			{
				string key = vals[0].Trim();
				if (false == String.IsNullOrEmpty(key))
				{
					if (String.Equals(key, "Pump", StringComparison.OrdinalIgnoreCase))
					{
						// A pump line needs the form id, key, value after the keyword. For
						// example, "PUMP P1 Price 0.05" gives pumpId P1, matches the Price field
						// and stores 0.05. The token "effic" is accepted as an alias for
						// Efficiency.
						if (vals.Length > 3)
						{
							string pumpId = vals[1].Trim();
							if(false == String.IsNullOrEmpty(pumpId))
							{
								// we should look through the sub fields only, not the whole thing.
								EpanetInpImportField pumpF = this["Pump_"];
								if(null != pumpF && pumpF.HasEmbeddedFields)
								{
									foreach (EpanetInpImportField pump in pumpF.EmbeddedFields.Values)
									{
										if(false == String.IsNullOrEmpty(pump.Key))
										{
											if((String.Equals(pump.Key, vals[2].Trim(), StringComparison.OrdinalIgnoreCase)) 
												||
												(pump.Key == "Efficiency" && String.Equals(vals[2].Trim(), "effic", StringComparison.OrdinalIgnoreCase))
												)
											{
												// The pump id goes into the same dictionary as the
												// value because GetValues assigns the value to the
												// pump id it has just read.
												newVals.Add(pumpF.FOGFieldName, pumpF.ParseFieldValue(vals[1]));
												newVals.Add(pump.FOGFieldName, pump.ParseFieldValue(vals[3]));
												break;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Only the second token is compared, so "Global Price 0.1" and "Demand
						// Charge 5" match through Price and Charge. A matching key without a value
						// still ends the search with nothing stored.
						if(vals.Length > 1)
						{
							// find if we have this one.
							foreach (EpanetInpImportField item in Fields)
							{
								if(false == String.IsNullOrEmpty(item.Key))
								{
									if ((String.Equals(item.Key, vals[1].Trim(), StringComparison.OrdinalIgnoreCase)) ||
										(item.Key == "Efficiency" && String.Equals(vals[1].Trim(), "effic", StringComparison.OrdinalIgnoreCase))
										)
									{
										if(vals.Length > 2)
										{
											newVals.Add(item.FOGFieldName, item.ParseFieldValue(vals[2]));
										}
										break;
									}
								}
							}
						}
					}
				}
			}


			// Add to the list of pars.
			m_parsedSection.Add(newVals);
		}

		/// <summary>
		/// The argument is ignored. Pump dictionaries are merged into rVals["Pump_"][pumpId], where
		/// a repeated pump setting overwrites the earlier one. Other pairs go in through Add, which
		/// throws if the same global key appears twice. Null is returned when nothing was parsed.
		/// </summary>
		public override IDictionary<string, object> GetValues(string inputFieldName)
		{
			IDictionary<string, object> rVals = null;
			if (null != m_parsedSection && m_parsedSection.Count > 0)
			{
				rVals = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
				foreach (ParsedSection ps in m_parsedSection)
				{
					ParsedValuesSection pvs = ps as ParsedValuesSection;
					if (null != pvs)
					{
						object pumps;
						// The out variable is reused for the lookup in rVals, so it ends up
						// holding the shared nested dictionary.
						if (pvs.TryGetValue("Pump_", out pumps))
						{
							if(false == rVals.TryGetValue("Pump_", out pumps))
							{
								rVals["Pump_"] = pumps = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
							}
							IDictionary<string, object> pVals = pumps as IDictionary<string, object>;
							if(null != pVals)
							{
								string currentPump = null;
								foreach (var kvp in pvs)
								{
									if(String.Equals(kvp.Key, "Pump_", StringComparison.OrdinalIgnoreCase))
									{
										currentPump = kvp.Value as string;
										if(false == String.IsNullOrEmpty(currentPump))
										{
											// make sure that we have it available.
											if(false == pVals.ContainsKey(currentPump))
											{
												pVals.Add(currentPump, new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase));
											}
										}
									}
									else if(false == String.IsNullOrEmpty(currentPump))
									{
										// This one has to be in here.
										if(pVals.TryGetValue(currentPump, out pumps))
										{
											IDictionary<string, object> ptmp = pumps as IDictionary<string, object>;
											if (null != ptmp)
											{
												ptmp[kvp.Key] = kvp.Value;
											}
										}
									}
								}
							}
						}
						else
						{
							// Just get the things that we have.
							foreach (var kvp in pvs)
							{
								rVals.Add(kvp);
							}
						}
					}
				}
			}
			return rVals;
		}

		/// <summary>
		/// Every parsed pair is written by FOG field name onto one row through an update cursor,
		/// and any exception is swallowed rather than reported.
		/// </summary>
		public override void ImportSection()
		{
			if (null != m_parsedSection &&
				m_parsedSection.Count > 0)
			{
				try
				{
					IFogElement dsElement = m_project.Structure[FogElementName];
					using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(dsElement.ESRITable, null))
					{
						// Only the first row is updated; if the table has no row, nothing is
						// written.
						if (cursor.GetNext())
						{
							foreach (ParsedSection ps in m_parsedSection)
							{
								ParsedValuesSection pvs = ps as ParsedValuesSection;
								if (null != pvs)
								{
									foreach (var kvp in pvs)
									{
										cursor.CurrentRow.SetRowValue(dsElement.Fields.FindESRIIndex(kvp.Key), kvp.Value);
									}
								}
							}
							cursor.UpdateCurrent();
						}
					}
				}
				catch (System.Exception) { }// allowed to fail silently
			}
		}
	}
}
