/*
 * Parses the reactions section into reaction coefficient values and writes them into the
 * simulation element. ParseLine matches two-word keys to global values and matches one-word keys,
 * followed by an id, to per-pipe or per-tank coefficients. ImportSection writes every parsed value
 * into the first row of the simulation table. GetValues returns global values at the top level and
 * per-pipe or per-tank values nested under "Pipe_" and "Tank_". The section reports zero processor
 * steps.
 */
using System;
using System.Collections.Generic;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Input section with reaction coefficients
    /// </summary>
    internal sealed class ImportedReactionSection : EpanetInpImportSection
    {
        #region	Constructor
        /// <summary>
        /// Each global field carries a two-word key. The "Pipe_" field has embedded fields with
        /// one-word keys, and ParseLine uses these for lines that name a pipe or tank.
        /// </summary>
        public ImportedReactionSection(ICalveNia project)
                :
                base(project,
                new[] {
					new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.ORDER_BULK, -1,
                        StructureFieldType.FGDBDoubleType, null, "Order Bulk", null),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.ORDER_WALL, -1,
                        StructureFieldType.FGDBDoubleType, null, "Order Wall", null),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.ORDER_TANK, -1,
                        StructureFieldType.FGDBDoubleType, null, "Order Tank", null),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.GLOBAL_BULK, -1,
                        StructureFieldType.FGDBDoubleType, null, "Global Bulk", null),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.GLOBAL_WALL, -1,
                        StructureFieldType.FGDBDoubleType, null, "Global Wall", null),
                    new EpanetInpImportField(
                        "Pipe_", 32, 
                        StructureFieldType.FGDBTextType,
                        null,
                        null,
                        new [] {
                        	new EpanetInpImportField(
                        		EpanetStructureConstants.Pipes.BULK_COEFF, -1,
                        		StructureFieldType.FGDBDoubleType, null, "Bulk", null),
                        	new EpanetInpImportField(
                        		EpanetStructureConstants.Pipes.WALL_COEFF, -1,
                        		StructureFieldType.FGDBDoubleType, null, "Wall", null),
                        	new EpanetInpImportField(
                        		EpanetStructureConstants.Tanks.REACTION_COEFF, -1,
                                StructureFieldType.FGDBDoubleType, null, "Tank", null)
                        }),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.LIMITING_POTENTIAL, -1,
                        StructureFieldType.FGDBDoubleType, null, "Limiting Potential", null),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Simulation.ROUGHNESS_CORRELATION, -1,
                        StructureFieldType.FGDBDoubleType, null, "Roughness Correlation", null),
                })
        {
            FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
            SectionType = InputSections.Reactions;
        }
        #endregion

        #region EpanetInpImportSection Members
        public override int ProcessorStepsRequired
        {
            get { return 0; }
        }
        #endregion

        #region EpanetInpImportSection overriden methods
        /// <summary>
        /// Lines that start with ";" are skipped. Text after a later ";" is cut off. A line needs
        /// at least three whitespace-separated tokens.
        /// </summary>
        protected override void ParseLine(string line)
        {
            if (!line.StartsWith(";"))
            {
                IDictionary<string, object> values = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

                int commentPos = line.IndexOf(";");
                if (commentPos > 0)
                {
                    line = line.Substring(0, commentPos);
                }
                    
                var splittedStr = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (splittedStr.Length > 2)
                {
                    var part1 = splittedStr[0].Trim(); 
                    var part2 = splittedStr[1].Trim();
                    foreach (EpanetInpImportField importField in this.Fields)
                    {
                        // Global form. The first two tokens joined by a space must equal a field
                        // key, ignoring case. For example, if a field's key is "Global Bulk", the
                        // line "Global Bulk -0.5" stores -0.5 under that field's name.
                        if (string.Equals(importField.Key, string.Format("{0} {1}", part1, part2), StringComparison.OrdinalIgnoreCase))
                        {
                            values.Add(importField.FOGFieldName, importField.ParseFieldValue(splittedStr[2]));
                            break; 
                        }
                        else if (string.IsNullOrEmpty(importField.Key) && importField.HasEmbeddedFields)
                        {
                            foreach (var embField in importField.EmbeddedFields.Values)
                            {
	                            if (string.Equals(embField.Key, part1, StringComparison.OrdinalIgnoreCase))
	                            {
	                                // The id goes under the tank id key when the first token is
	                                // "Tank", and under the pipe id key otherwise. It is parsed
	                                // with the outer field, which is text.
	                                if (string.Equals("Tank", part1, StringComparison.OrdinalIgnoreCase))
	                                {
	                                    values.Add(EpanetStructureConstants.Tanks.TANK_ID, importField.ParseFieldValue(part2));
	                                }
	                                else
	                                {
	                                    values.Add(StructureConstants.Pipes.PIPE_ID, importField.ParseFieldValue(part2));
	                                }
	                                values.Add(embField.FOGFieldName, embField.ParseFieldValue(splittedStr[2]));
	                                break; 
	                            }
                            }
                        }
                    }
                    
                    UpdateLine(values);
                    
                    // A line whose tokens match no key is still added as an empty dictionary.
                    m_parsedSection.Add(values); 
               
                }
            }
        }
        
        /// <summary>
        /// Only the first row of the simulation table is updated; nothing is written if the table
        /// is empty. Values from every parsed row go into that row in parse order, so a later value
        /// for the same field replaces an earlier one.
        /// </summary>
        public override void ImportSection()
        {
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
            	try
            	{
		            var fogElement = m_project.Structure[FogElementName];
		            using (var cursor = FOGCursor.MakeUpdateCursor(fogElement.ESRITable, (IQueryFilter)null))
		            {
		            	if (cursor.GetNext())
		            	{
			                var fields = fogElement.Fields;
			                
			                for (int i = 0; i < m_parsedSection.Count; i++)
			                {
			                    ParsedValuesSection currItem = m_parsedSection[i] as ParsedValuesSection;
			                    if (currItem != null)
			                    {
			                        foreach (var kvp in currItem)
			                        {
			                        	var field = fields[kvp.Key];
			                        	// Keys with no field of that name in the simulation
			                        	// element, such as per-pipe ids, are skipped.
			                        	if (field != null)
			                        	{
			                        		var val = kvp.Value;
			                        		// For domain fields, a non-empty string is treated as
			                        		// a domain value name and turned into the stored value
			                        		// before it is written.
			                        		if (!string.IsNullOrEmpty(val as string) && field.IsDomain)
			                        		{
			                        			val = GdbUtils.GetDomainValueByName(val.ToString(), field.ESRIDomain);
			                        		}
			                            	GdbUtils.SetRowValue(cursor.CurrentRow, field.ESRIIndex, val);
			                        	}
			                        }
			                    }
			                }
			                
			                UpdateRowBuffer(cursor.CurrentRow);
			                
			                cursor.UpdateCurrent();
		            	}
		            }
            	}
            	catch (Exception) { }
            }
        }
        
        /// <summary>
        /// inputFieldName is not used. Rows with a "TankID" or "PipeID" key are grouped by id. For
        /// example, {PipeID: P1, bulk: 0.5} and {PipeID: P1, wall: -1} give
        /// reactions["Pipe_"]["P1"] = {bulk: 0.5, wall: -1}. All other rows are merged at the top
        /// level.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName)
        {
            IDictionary<string, object> reactions = null;
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
            	reactions = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    ParsedValuesSection currItem = m_parsedSection[i] as ParsedValuesSection;
                    if (currItem != null)
                    {
						if (currItem.ContainsKey("TankID") || currItem.ContainsKey("PipeID"))
						{
							// A row that has "TankID" goes under "Tank_". Only rows without
							// "TankID" go under "Pipe_".
							var wrapKey = currItem.ContainsKey("TankID") ? "Tank_" : "Pipe_";
							object val;
							if (!reactions.TryGetValue(wrapKey, out val))
							{
								val = reactions[wrapKey] = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
							}
							var wrapCol = val as IDictionary<string, object>;
							if (wrapCol != null)
							{
								string childId = null;
								foreach (var kvp in currItem)
								{
									if (string.Equals(kvp.Key, "PipeID", StringComparison.OrdinalIgnoreCase)
									    	|| string.Equals(kvp.Key, "TankID", StringComparison.OrdinalIgnoreCase))
									{
										childId = kvp.Value as string;
										if (!string.IsNullOrEmpty(childId) && !wrapCol.ContainsKey(childId))
										{
											wrapCol.Add(childId, new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase));
										}
									}
									else if (!string.IsNullOrEmpty(childId) && wrapCol.ContainsKey(childId))
									{
										var childCol = wrapCol[childId] as IDictionary<string, object>;
										if (childCol != null)
										{
											childCol[kvp.Key] = kvp.Value;
										}
									}
								}
							}
						}
						else
						{
							foreach (var kvp in currItem)
							{
								reactions.Add(kvp);
							}
						}
                    }
                }
            }
            return reactions;	 	
        }
        #endregion
    }
}
