/*
 * Reads initial quality lines as pairs of a node id ("NodeID_", text, length 32) and a quality
 * value ("Quality_", double). GetValues turns the parsed rows into a lookup from node id to
 * quality. No target element name is set here. The section reports zero processor steps.
 */
using System;
using System.Collections.Generic;

using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Input section with initial quality evaluation data
    /// </summary>
    internal sealed class ImportedQualitySection : EpanetInpImportSection
    {
        #region	Constructor
        public ImportedQualitySection(ICalveNia project)
                :
                base(project,
                new[] {
                new EpanetInpImportField(
                    "NodeID_", 32, 
                    StructureFieldType.FGDBTextType),
                new EpanetInpImportField(
                    "Quality_", -1,
                    StructureFieldType.FGDBDoubleType),
                })
        {
            SectionType = InputSections.Quality;        
        }
        #endregion

        #region EpanetInpImportSection Members
        public override int ProcessorStepsRequired
        {
            get { return 0; }
        }
        
        /// <summary>
        /// inputFieldName is only checked for being non-empty; the map is always built from the
        /// node id and quality keys. The first row for a node id wins, and a row without a quality
        /// maps to null. For example, (N1, 0.5), (N1, 0.7) give {N1: 0.5}. If an exception occurs,
        /// the map built up to that point is returned.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName)
        {
            IDictionary<string, object> qualities = null;    
            try
            {
            	if (m_parsedSection != null && m_parsedSection.Count > 0 && !string.IsNullOrEmpty(inputFieldName))
				{
					qualities = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
					object val = null;
					foreach (var item in m_parsedSection)
					{
						var currItem = item as ParsedValuesSection;
						if (currItem != null && currItem.TryGetValue("NodeID_", out val))
						{
							var nodeId = val as string;
							if (!string.IsNullOrEmpty(nodeId) && !qualities.ContainsKey(nodeId))
							{
								qualities.Add(nodeId, currItem.TryGetValue("Quality_", out val) ? val : null);
							}
						}
					}
				}
            }
            catch (Exception) { }
            return qualities;
        }
        #endregion
    }
}
