/*
 * Imports the tanks section of an EPANET input file into the tank element. UpdateSection adds
 * values from other sections to each parsed tank: initial quality, a reaction coefficient from the
 * reactions section's Tank_ group, a single coordinate point, and the mixing model and fraction.
 * Unlike the junction and reservoir sections, it assigns through the indexer, so existing values
 * are overwritten instead of raising an error. The one exception is the reaction coefficient,
 * which is set only when it is absent. The junction section separately reads these tanks' IDs and
 * Elevation_ values.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geometry;

    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

    internal sealed class ImportedTankSection :
        EpanetInpImportSection
    {
        #region Constructors

        /// <summary>
        /// Columns: tank ID as text of width 32, then elevation, initial, minimum and maximum
        /// level, diameter and minimum volume as floats, and the volume curve ID as text of width
        /// 32.
        /// </summary>
        public ImportedTankSection(ICalveNia project, ISpatialReference userDefinedSpatialReference) :
            base(project,
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.TANK_ID, 32, StructureFieldType.Text),
                 new EpanetInpImportField("Elevation_", -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.INITIAL_LEVEL, -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.MIN_LEVEL, -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.MAX_LEVEL, -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.DIAMETER, -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.MIN_VOLUME, -1, StructureFieldType.Float),
                 new EpanetInpImportField(EpanetStructureConstants.Tanks.VOLUME_CURVE, 32, StructureFieldType.Text))
        {
            this.m_commentFOGFieldName = EpanetStructureConstants.Tanks.COMMENT;
            this.UserSpatialReference = userDefinedSpatialReference;
            this.FogElementName = EpanetStructureConstants.Tanks.ELEMENT_NAME;
            this.SectionType = InputSections.Tanks;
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
                    // Used only as a gate: without tank ID values, no entry is enriched.
                    IDictionary<string, object> tankValues = this.GetValues(EpanetStructureConstants.Tanks.TANK_ID);
                    if (tankValues != null)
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

                        IDictionary<string, object> mixingValues = null;
                        if (inputSections.TryGetValue(InputSections.Mixing, out importSection))
                        {
                            mixingValues = importSection.GetValues(EpanetStructureConstants.Tanks.TANK_ID);
                        }

                        IDictionary<string, object> reactionValues = null;
                        if (inputSections.TryGetValue(InputSections.Reactions, out importSection))
                        {
                            // Reactions are fetched with a null key column. The result is treated
                            // as a map of groups, and only the Tank_ group is read below, as a map
                            // from tank ID to that tank's reaction values.
                            reactionValues = importSection.GetValues(null);
                        }

                        for (int curPos = 0; curPos < m_parsedSection.Count; curPos++)
                        {
                            ParsedValuesSection parsedValues = m_parsedSection[curPos] as ParsedValuesSection;
                            object fieldValue;
                            if (parsedValues != null && parsedValues.TryGetValue(EpanetStructureConstants.Tanks.TANK_ID, out fieldValue))
                            {
                                String tankID = fieldValue as String;
                                if (!String.IsNullOrEmpty(tankID))
                                {
                                    //se abbiamo dati di qualità
                                    if ((qualityValues != null) && (qualityValues.Count > 0))
                                    {
                                        // When any quality data is present, a tank missing from it
                                        // gets 0.
                                        parsedValues[EpanetStructureConstants.Tanks.INITIAL_QUALITY] = (qualityValues.TryGetValue(tankID, out fieldValue) ? fieldValue : 0d);
                                    }

                                    //se abbiamo dati di reazioni
                                    if ((reactionValues != null) && (reactionValues.Count > 0) && reactionValues.TryGetValue("Tank_", out fieldValue))
                                    {
                                        IDictionary<string, object> tankDatas = fieldValue as IDictionary<string, object>;
                                        if (tankDatas != null && tankDatas.TryGetValue(tankID, out fieldValue))
                                        {
                                            IDictionary<string, object> reactionDatas = fieldValue as IDictionary<string, object>;
                                            // A coefficient already on the tank entry is kept; the
                                            // reactions section only fills in a missing one.
                                            if (reactionDatas != null && reactionDatas.TryGetValue(EpanetStructureConstants.Tanks.REACTION_COEFF, out fieldValue) && (!parsedValues.ContainsKey(EpanetStructureConstants.Tanks.REACTION_COEFF)))
                                            {
                                                parsedValues[EpanetStructureConstants.Tanks.REACTION_COEFF] = fieldValue;
                                            }
                                        }
                                    }

                                    //se abbiamo dati di coordinate
                                    if ((pointValues != null) && (pointValues.Count > 0))
                                    {
                                        KeyValuePair<double, double> pointValue;
                                        if (pointValues.TryGetValue(tankID, out pointValue))
                                        {
                                            // A one-element array of coordinate pairs, matching
                                            // what the junction and reservoir sections store.
                                            parsedValues["Points"] = new KeyValuePair<double, double>[] { pointValue };
                                        }
                                    }

                                    //se abbiamo dati di mescolamento
                                    if ((mixingValues != null) && (mixingValues.Count > 0))
                                    {
                                        // Tanks that are absent from the mixing section keep their
                                        // parsed values.
                                        if (mixingValues.TryGetValue(tankID, out fieldValue))
                                        {
                                            // Each mixing entry is expected to be a field
                                            // dictionary; any other type is skipped for this tank.
                                            IDictionary<string, object> mixingDatas = fieldValue as IDictionary<string, object>;
                                            if (mixingDatas != null)
                                            {
                                                // The mixing model defaults to Int16 1 when the
                                                // mixing row lacks it, and the fraction defaults to
                                                // null.
                                                parsedValues[EpanetStructureConstants.Tanks.MIXING_MODEL] = (mixingDatas.TryGetValue(EpanetStructureConstants.Tanks.MIXING_MODEL, out fieldValue) ? fieldValue : (Int16)1);
                                                parsedValues[EpanetStructureConstants.Tanks.MIXING_FRACTION] = (mixingDatas.TryGetValue(EpanetStructureConstants.Tanks.MIXING_FRACTION, out fieldValue) ? fieldValue : null);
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

        #endregion
    }
}
