/*
 * Imports the reservoirs section of an EPANET input file into the reservoir element. UpdateSection
 * adds two values to each parsed reservoir. The first is an initial quality from the quality
 * section, defaulting to 0. The second is a single coordinate point from the coordinates section.
 * Each is skipped when its source section is absent or empty. The junction section separately
 * reads these reservoirs' IDs and Head_ values and adds them as manhole entries.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geometry;

    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

    internal sealed class ImportedReservoirSection :
        EpanetInpImportSection
    {
        #region Constructors

        /// <summary>
        /// Columns: reservoir ID as text of width 32, head as a float, and pattern ID as text of
        /// width 32.
        /// </summary>
        public ImportedReservoirSection(ICalveNia project, ISpatialReference userDefinedSpatialReference) :
            base(project,
                 new EpanetInpImportField(StructureConstants.Reservoirs.RESERVOIR_ID, 32, StructureFieldType.Text),
                 new EpanetInpImportField("Head_", -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Reservoirs.PATTERN_ID, 32, StructureFieldType.Text))
        {
            this.m_commentFOGFieldName = EpanetStructureConstants.Reservoirs.COMMENT;
            this.UserSpatialReference = userDefinedSpatialReference;
            this.FogElementName = StructureConstants.Reservoirs.ELEMENT_NAME;
            this.SectionType = InputSections.Reservoirs;
        }

        #endregion

        #region MyProperties

        /// <summary>
        /// Two progress steps per parsed feature.
        /// </summary>
        public override int ProcessorStepsRequired
        {
            get
            {
                return 2 * FeatureCount;
            }
        }

        #endregion

        #region MyMethods

        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
        {
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                try
                {
                    // Used only as a gate: without ID values from this section, no entry is
                    // enriched.
                    IDictionary<string, object> reservoirValues = this.GetValues(StructureConstants.Reservoirs.RESERVOIR_ID);
                    if (reservoirValues != null)
                    {
                        EpanetInpImportSection importSection;

                        IDictionary<string, object> qualityValues = null;
                        if (inputSections.TryGetValue(InputSections.Quality, out importSection))
                        {
                            qualityValues = importSection.GetValues("NodeID_");
                        }

                        IDictionary<string, KeyValuePair<double, double>> pointValues = null;
                        if (inputSections.TryGetValue(InputSections.Coordinates, out importSection))
                        {
                            pointValues = ((ImportedCoordinateSection)importSection).Coordinates;
                        }

                        // Entries that are not value sections, or that lack a non-empty ID, are
                        // left as parsed.
                        for (int curPos = 0; curPos < m_parsedSection.Count; curPos++)
                        {
                            ParsedValuesSection parsedValues = m_parsedSection[curPos] as ParsedValuesSection;
                            object fieldValue;
                            if (parsedValues != null && parsedValues.TryGetValue(StructureConstants.Reservoirs.RESERVOIR_ID, out fieldValue))
                            {
                                String manholeID = fieldValue as String;
                                if (!String.IsNullOrEmpty(manholeID))
                                {
                                    //se abbiamo dati di qualità
                                    if ((qualityValues != null) && (qualityValues.Count > 0))
                                    {
                                        // Add throws if the key is already present. The catch
                                        // below swallows that exception, which also stops
                                        // enrichment of all remaining entries.
                                        parsedValues.Add(EpanetStructureConstants.Reservoirs.INITIAL_QUALITY, (qualityValues.TryGetValue(manholeID, out fieldValue) ? fieldValue : 0d));
                                    }

                                    //se abbiamo dati di coordinate
                                    if ((pointValues != null) && (pointValues.Count > 0))
                                    {
                                        KeyValuePair<double, double> pointValue;
                                        if (pointValues.TryGetValue(manholeID, out pointValue))
                                        {
                                            // A one-element array of coordinate pairs, the same
                                            // shape the junction section stores under Points.
                                            parsedValues.Add("Points", new KeyValuePair<double, double>[] { pointValue });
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

        #endregion
    }
}
