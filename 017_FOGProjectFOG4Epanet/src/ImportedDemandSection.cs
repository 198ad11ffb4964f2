/*
 * Prepares the demand rows parsed from an input section and writes them into the demand node
 * table. GetValues groups one parsed field by node id. UpdateSection reads the patterns,
 * junctions, coordinates and options sections; it adds "New demand" rows for junctions that have
 * coordinates but no demand row, drops rows whose node has no coordinates, and fills in a missing
 * demand type or pattern. ImportSection first inserts any unknown demand type names into the
 * demand types table, then runs the base import and then the catchment calculation.
 * UpdateRowBuffer puts "New demand" into any row buffer whose demand type is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Input section with demand evaluation data
    /// </summary>
    internal sealed class ImportedDemandSection : EpanetInpImportSection
    {
        #region Private fields
        /// <summary>
        /// Built-in demand type names. ImportSection compares each row's category with these,
        /// ignoring case, and inserts only the names that are not in this list.
        /// </summary>
        private readonly string[] m_existentDemandTypes;
        #endregion

        #region	Constructor
        /// <summary>
        /// Declares four fields: the node id and pattern id as text of length 32, the demand as a
        /// double, and the demand type as text with length -1.
        /// </summary>
        public ImportedDemandSection(ICalveNia project, ISpatialReference userSpatialReference)
                :
                base(project,
                new[] {
                new EpanetInpImportField(
                    EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, 32, 
                    	StructureFieldType.FGDBTextType),
                new EpanetInpImportField(
                    EpanetStructureConstants.DemandNodeTable.DEMAND, -1,
                    StructureFieldType.FGDBDoubleType),
                    new EpanetInpImportField(
                    EpanetStructureConstants.DemandNodeTable.PATTERN_ID, 32,
                    StructureFieldType.FGDBTextType),
                new EpanetInpImportField(
                    EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, -1,
                    StructureFieldType.FGDBTextType),
                })
        {
            // ImportSection reads each row's category from this field name, so categories come
            // from the demand type values.
            m_commentFOGFieldName = EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE;
            FogElementName = EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME;
            m_createEmptyGeometry = true;

            UserSpatialReference = userSpatialReference;
            SectionType = InputSections.Demands;

            m_existentDemandTypes = new[] {
            	"Population",
            	"Industry",
            	"Meter",
            	"Unaccounted",
            	"Leak",
            	"New demand"
            };
        }
        #endregion

        #region EpanetInpImportSection Members
        /// <summary>
        /// Returns a map from node id (case-insensitive) to an ArrayList of that node's
        /// inputFieldName values, in parse order. Rows that lack the field, or have no string node
        /// id, are skipped. For example, rows (J1, 5), (J2, 2), (J1, 3) for the demand field give
        /// {J1: [5, 3], J2: [2]}. The result is null when nothing has been parsed or the field name
        /// is empty.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName)
        {
            Dictionary<string, object> demandValues = null;
            if (m_parsedSection != null && m_parsedSection.Count > 0 && !string.IsNullOrEmpty(inputFieldName))
            {
            	demandValues = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    ParsedValuesSection currItem = m_parsedSection[i] as ParsedValuesSection;
                    if (currItem != null && currItem.ContainsKey(inputFieldName))
                    {                    	
                    	object val;
                    	if (currItem.TryGetValue(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, out val))
                    	{
                    		var name = val as string;
                    		if (!string.IsNullOrEmpty(name))
                    		{
                    			// On a node id's first row a new list is created; later rows
                    			// append to it, so a node with several demand lines keeps all of
                    			// them.
                    			if (!demandValues.TryGetValue(name, out val))
                    			{
                    				demandValues[name] = new ArrayList { currItem[inputFieldName] };
                    			}
                    			else
                    			{
                    				((ArrayList)val).Add(currItem[inputFieldName]);
                    			}
                    		}
                    	}
                    }
                }
            }
            return demandValues;
        }
        
        /// <summary>
        /// Needs the Junctions and Coordinates sections before it does anything, and the
        /// coordinates section must be an ImportedCoordinateSection. Patterns and Options are
        /// optional. An exception ends the pass and keeps the rows changed up to that point.
        /// </summary>
        public override void UpdateSection(System.Collections.Generic.IDictionary<InputSections, FOG.Project.FOG4Epanet.ExportImport.InpFile.EpanetInpImportSection> inputSections)
        {
        	if (m_parsedSection != null)
        	{
        			try
        			{
        				EpanetInpImportSection currSection;
        				object val;
		        		
		        		// Pattern ids from the patterns section. They are used only to check
		        		// whether pattern "1" exists when the options give no default pattern.
		        		IDictionary<string, object> patterns = null;
		        		if (inputSections.TryGetValue(InputSections.Patterns, out currSection))
		        		{
		        			patterns = currSection.GetValues(StructureConstants.TimeSeries.TIME_SERIES_ID);
		        		}
		        		
		        		if (inputSections.TryGetValue(InputSections.Junctions, out currSection))
		        		{
		        			var junctionValues = currSection.GetValues(StructureConstants.Manholes.MANHOLE_ID);
		        			
		        			if (inputSections.TryGetValue(InputSections.Coordinates, out currSection))
		        			{
		        				var coordinates = ((ImportedCoordinateSection)currSection).Coordinates;
								string pattern = null;
								
								if (inputSections.TryGetValue(InputSections.Options, out currSection))
								{
									var simOptions = currSection.GetValues(null);
									if (simOptions != null && simOptions.TryGetValue(EpanetStructureConstants.Simulation.PATTERN, out val))
									{
										pattern = val as string;
									}
								}
								if (junctionValues != null && coordinates != null)
								{
									// Picks the default pattern. The options' PATTERN value comes
									// first; if there is none and the patterns section defines id
									// "1", "1" is used; otherwise the default stays null.
									if (pattern == null && patterns != null && patterns.ContainsKey("1"))
									{
										pattern = "1";
									}
									
									// Node ids that already have demand rows. Those junctions get
									// no extra row from the loop below.
									var demands = GetValues(EpanetStructureConstants.DemandNodeTable.DEMAND);
									
									foreach (var junction in junctionValues)
									{
										// A junction gets a row only if it has no parsed demand
										// and has coordinates. A junction without coordinates
										// would be removed again by the cleanup loop.
										if ((demands == null || !demands.ContainsKey(junction.Key)) && coordinates.ContainsKey(junction.Key))
										{
											var dictVal = junction.Value as IDictionary<string, object>;
											if (dictVal != null)
											{
												// Nodes whose TYPE is missing are accepted. Nodes
												// with a TYPE are accepted only if it equals
												// "Junction", ignoring case.
												if (!dictVal.TryGetValue(EpanetStructureConstants.Manholes.TYPE, out val) || (val != null && string.Equals(val.ToString(), "Junction", StringComparison.OrdinalIgnoreCase)))
												{
													var toAdd = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
													if (dictVal.TryGetValue("Demand_", out val))
													{
														toAdd.Add(EpanetStructureConstants.DemandNodeTable.DEMAND, val);
													}
													if (dictVal.TryGetValue("Pattern_", out val))
													{
														// A junction pattern that is present but null is
														// replaced by the default pattern. If the junction
														// has no pattern entry at all, this key is not added
														// here.
														toAdd.Add(EpanetStructureConstants.DemandNodeTable.PATTERN_ID, val ?? pattern);
													}
													toAdd.Add(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, junction.Key);
													toAdd.Add(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, "New demand");
													m_parsedSection.Add(toAdd);
												}
											}
										}
									}
									// Cleanup pass. Rows for nodes without coordinates are
									// removed, and kept rows get a default demand type and
									// pattern.
									for (int i = 0; i < m_parsedSection.Count; i++)
									{
										ParsedValuesSection currItem = m_parsedSection[i] as ParsedValuesSection;
										if (currItem != null && currItem.TryGetValue(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, out val))
										{
											var name = val as string;
											if (!string.IsNullOrEmpty(name))
											{
												if (!coordinates.ContainsKey(name))
												{
													m_parsedSection.RemoveAt(i);
													// Steps the index back after RemoveAt so the row
													// that moved into slot i is still checked. For rows
													// [A, B, C] where B has no coordinates, B is removed
													// at i = 1, i goes back to 0 and then forward to 1,
													// so C is checked.
													--i;
												}
												else
												{
													if (!currItem.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE))
													{
														currItem.Add(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, "New demand");
													}
													// Fills the pattern when the key is missing or its
													// value is null. An existing non-null pattern is
													// kept.
													if (!currItem.TryGetValue(EpanetStructureConstants.DemandNodeTable.PATTERN_ID, out val) || val == null)
													{
														currItem[EpanetStructureConstants.DemandNodeTable.PATTERN_ID] = pattern;
													}
												}
											}
										}
									}
								}
		        			}
		        		}
        			}
        			catch (Exception) { }
        	}
        }
        
        /// <summary>
        /// Demand types are inserted before base.ImportSection. A failure in that step is caught,
        /// and the base import and catchment calculation still run.
        /// </summary>
        public override void ImportSection()
        {
        	try
        	{
        		// Collects category names that are not built in, without duplicates and ignoring
        		// case. For example, "Irrigation", "irrigation" and "Leak" add only "Irrigation".
        		var existDemandTypeNames = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        		for (int i = 0; i < m_parsedSection.Count; i++)
        		{
        			ParsedValuesSection currItem = m_parsedSection[i] as ParsedValuesSection;
        			object val;
        			if (currItem != null && currItem.TryGetValue(m_commentFOGFieldName, out val))
        			{
        				var category = val as string;
        				if (!string.IsNullOrEmpty(category) && Array.FindIndex(m_existentDemandTypes, existingTypeName => string.Equals(existingTypeName, category, StringComparison.OrdinalIgnoreCase)) < 0 && !existDemandTypeNames.ContainsKey(category))
        				{
        					existDemandTypeNames.Add(category, null);
        				}
        			}
        		}
        		
        		if (existDemandTypeNames.Count > 0)
        		{
        			var gdbDemandTypes = m_project.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
        			var esriTable = gdbDemandTypes.ESRITable;
        			using (var rowsCollection = FOGCursor.MakeInsertCursor(esriTable, true))
        			{
        				var ind_DemandTypeId = gdbDemandTypes.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
        				var ind_Group = gdbDemandTypes.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP);
        				// One row buffer is reused for every insert. Its two values are
        				// overwritten before each InsertRow and the buffer is released after the
        				// loop.
        				var rowBuffer = GdbUtils.CreateRowBuffer(esriTable);
        				foreach (var demandType in existDemandTypeNames.Keys)
        				{
        					GdbUtils.SetRowValue(rowBuffer, ind_DemandTypeId, demandType);
        					// Each new demand type is stored with group value 2, as a short.
        					GdbUtils.SetRowValue(rowBuffer, ind_Group, (short)2);
        					rowsCollection.InsertRow(rowBuffer);
        				}
        				CommonUtils.ReleaseComObject(rowBuffer);
        			}
        		}
        	}
        	catch (Exception) { }
        	
        	base.ImportSection();
        	
        	try
        	{
        		((EpanetCatchmentEngine)m_project.Structure.Catchment).CalculateCatchment("MainD");
        	}
        	catch {}
        }
        #endregion

        #region EpanetInpImportField virtual external methods
        /// <summary>
        /// Fills the demand type with "New demand" when it is null or an empty string. Any failure,
        /// such as a missing column, is caught and leaves the buffer as it is.
        /// </summary>
        protected override void UpdateRowBuffer(IRowBuffer rowBuffer)
        {
            if (rowBuffer != null)
            {
            	try
            	{
		            var demandTypeColIndex = m_project.Structure[FogElementName].Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
		            var demandType = rowBuffer.GetRowValue(demandTypeColIndex) as string;
		            if (string.IsNullOrEmpty(demandType))
		            {
		                rowBuffer.SetRowValue(demandTypeColIndex, "New demand");
		            }
            	}
            	catch (Exception) { }
            }
        }
        #endregion
    }
}
