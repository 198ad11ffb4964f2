/*
 * Imports the junctions section of an EPANET input file into the manhole element and creates
 * connection points for junctions that have coordinates. UpdateSection receives the other parsed
 * sections keyed by type. It appends reservoirs and tanks that are missing from the junction list,
 * then adds to every entry a type, quality, emitter, point and, when diameters exist, top and
 * bottom levels. ImportSection then runs the base import and inserts a connection point for each
 * junction entry that has a point. UpdateSection must run first, because ImportSection tests keys
 * that it adds.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;


    internal sealed class ImportedJunctionSection :
        EpanetInpImportSection
    {
        #region Constructors

        /// <summary>
        /// Columns are read in this order: ID as text of width 32, elevation and demand as floats,
        /// and pattern as text of width 32.
        /// </summary>
        public ImportedJunctionSection(ICalveNia project, ISpatialReference userDefinedSpatialReference) :
            base(project,
                 new EpanetInpImportField(StructureConstants.Manholes.MANHOLE_ID, 32, StructureFieldType.Text),
                 new EpanetInpImportField(EpanetStructureConstants.Manholes.ELEVATION, -1, StructureFieldType.Float),
                 new EpanetInpImportField("Demand_", -1, StructureFieldType.Float),
                 new EpanetInpImportField("Pattern_", 32, StructureFieldType.Text))
        {
            // Parsed rows go to the manhole element as section type Junctions, with inline
            // comments stored in the manhole comment field. The user spatial reference is the
            // source reference for the coordinates converted in ImportSection.
            this.m_commentFOGFieldName = EpanetStructureConstants.Manholes.COMMENT;
            this.UserSpatialReference = userDefinedSpatialReference;
            this.FogElementName = StructureConstants.Manholes.ELEMENT_NAME;
            this.SectionType = InputSections.Junctions;
        }

        #endregion

        #region MyProperties

        /// <summary>
        /// Two progress steps per feature; ImportSection advances the bar once for each connection
        /// point it inserts.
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
            // Nothing happens when the section has no rows, so in that case reservoirs and tanks
            // are not merged either.
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                try
                {
                    // These IDs are used only to skip reservoirs and tanks whose ID is already a
                    // junction.
                    IDictionary<string, object> manholeValues = this.GetValues(StructureConstants.Manholes.MANHOLE_ID);
                    if (manholeValues != null)
                    {
                        EpanetInpImportSection importSection;
                        // Each reservoir that is not already a junction becomes a manhole entry
                        // with type Reservoir. Its elevation is the reservoir's Head_ value, or
                        // null if its row had none.
                        if (inputSections.TryGetValue(InputSections.Reservoirs, out importSection))
                        {
                            IDictionary<string, object> reservoirValues = importSection.GetValues(StructureConstants.Reservoirs.RESERVOIR_ID);
                            if (reservoirValues != null)
                            {
                                foreach (KeyValuePair<string, object> reservoirValue in reservoirValues)
                                {
                                    if (!manholeValues.ContainsKey(reservoirValue.Key))
                                    {
                                        IDictionary<string, object> fieldValues = reservoirValue.Value as IDictionary<string, object>;
                                        if (fieldValues != null)
                                        {

                                            Dictionary<string, object> parsedValues = new Dictionary<string, object>()
                                            {
                                                { StructureConstants.Manholes.MANHOLE_ID, reservoirValue.Key },
                                                { EpanetStructureConstants.Manholes.ELEVATION, fieldValues.ContainsKey("Head_") ? fieldValues["Head_"] : null },
                                                { EpanetStructureConstants.Manholes.TYPE, "Reservoir" },
                                            };
                                            m_parsedSection.Add(parsedValues);
                                        }
                                    }
                                }
                            }
                        }

                        // Tanks are merged the same way after reservoirs, with elevation taken
                        // from Elevation_ and type Tank.
                        if (inputSections.TryGetValue(InputSections.Tanks, out importSection))
                        {
                            IDictionary<string, object> tankValues = importSection.GetValues(EpanetStructureConstants.Tanks.TANK_ID);
                            if (tankValues != null)
                            {
                                foreach (KeyValuePair<string, object> tankValue in tankValues)
                                {
                                    if (!manholeValues.ContainsKey(tankValue.Key))
                                    {
                                        IDictionary<string, object> fieldValues = tankValue.Value as IDictionary<string, object>;
                                        if (fieldValues != null)
                                        {

                                            Dictionary<string, object> parsedValues = new Dictionary<string, object>()
                                            {
                                                { StructureConstants.Manholes.MANHOLE_ID, tankValue.Key },
                                                { EpanetStructureConstants.Manholes.ELEVATION, fieldValues.ContainsKey("Elevation_") ? fieldValues["Elevation_"] : null },
                                                { EpanetStructureConstants.Manholes.TYPE, "Tank" },
                                            };
                                            m_parsedSection.Add(parsedValues);
                                        }
                                    }
                                }
                            }
                        }

                        // Each source section below is optional. When a section is absent, its map
                        // stays null (or the diameter map stays empty) and the matching values are
                        // not added.
                        IDictionary<string, object> qualityValues = null;
                        if (inputSections.TryGetValue(InputSections.Quality, out importSection))
                        {
                            qualityValues = importSection.GetValues("NodeID_");
                        }

                        IDictionary<string, object> emitterValues = null;
                        if (inputSections.TryGetValue(InputSections.Emitters, out importSection))
                        {
                            emitterValues = importSection.GetValues(StructureConstants.Manholes.MANHOLE_ID);
                        }

                        IDictionary<string, KeyValuePair<double, double>> pointValues = null;
                        if (inputSections.TryGetValue(InputSections.Coordinates, out importSection))
                        {
                            pointValues = ((ImportedCoordinateSection)importSection).Coordinates;
                        }

                        // A diameter map shared by pipes and valves, keyed by manhole ID ignoring
                        // case. Each call passes that section's own from, to and diameter field
                        // names, and valves are read after pipes into the same map.
                        Dictionary<string, object> diameterValues = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                        if (inputSections.TryGetValue(InputSections.Pipes, out importSection))
                        {
                            importSection.GetManholeMaxDiameters(diameterValues, "FromManholeID", "ToManholeID", "InnerDiameter");
                        }
                        if (inputSections.TryGetValue(InputSections.Valves, out importSection))
                        {
                            importSection.GetManholeMaxDiameters(diameterValues, "FromManholeID_", "ToManholeID_", "InnerDiameter_");
                        }

                        // Reservoir and tank entries appended above are visited here too, so they
                        // get quality, emitter, point and level values just like junctions.
                        foreach (ParsedSection parsedData in m_parsedSection)
                        {
                            //valoriamo solo le sezioni di tipo ParsedValues
                            ParsedValuesSection parsedValues = parsedData as ParsedValuesSection;
                            object fieldValue;
                            if (parsedValues != null && parsedValues.TryGetValue(StructureConstants.Manholes.MANHOLE_ID, out fieldValue))
                            {
                                String manholeID = fieldValue as String;
                                if (!String.IsNullOrEmpty(manholeID))
                                {
                                    //se non abbiamo già settato il type settiamolo come Junction (per raggiungere il maggior numero di casi)
                                    if (!parsedValues.ContainsKey(EpanetStructureConstants.Manholes.TYPE))
                                    {
                                        // Reservoir and Tank entries appended above already have a
                                        // type and keep it. ImportSection later compares this
                                        // value ignoring case.
                                        parsedValues.Add(EpanetStructureConstants.Manholes.TYPE, "Junction");
                                    }

                                    //se abbiamo dati di qualità
                                    if ((qualityValues != null) && (qualityValues.Count > 0))
                                    {
                                        // Once any quality data exists, every entry gets an
                                        // initial quality, and 0 is used when its ID has none. Add
                                        // throws if the key is already present, and the catch
                                        // below rethrows, so each added key must be absent from
                                        // the entry beforehand.
                                        parsedValues.Add(EpanetStructureConstants.Manholes.INITIAL_QUALITY, (qualityValues.TryGetValue(manholeID, out fieldValue) ? fieldValue : 0d));
                                    }

                                    //se abbiamo dati degli emettitori
                                    if ((emitterValues != null) && (emitterValues.Count > 0))
                                    {
                                        // The emitter coefficient is null, not 0, for IDs that
                                        // have no emitter row.
                                        parsedValues.Add(EpanetStructureConstants.Manholes.EMITTER_COEFF, (emitterValues.TryGetValue(manholeID, out fieldValue) ? fieldValue : null));
                                    }

                                    //se abbiamo dati di coordinate
                                    if ((pointValues != null) && (pointValues.Count > 0))
                                    {
                                        KeyValuePair<double, double> pointValue;
                                        if (pointValues.TryGetValue(manholeID, out pointValue))
                                        {
                                            // Stored as a one-element array so it matches the list
                                            // of coordinate pairs that ImportSection passes to
                                            // CreateGeometry.
                                            parsedValues.Add("Points", new KeyValuePair<double, double>[] { pointValue });
                                        }
                                    }

                                    // Level fields are added only when pipes or valves supplied at
                                    // least one diameter; otherwise elevation stays the only
                                    // height value.
                                    if (diameterValues.Count > 0)
                                    {
                                        parsedValues.TryGetValue(EpanetStructureConstants.Manholes.ELEVATION, out fieldValue);

                                        // Each status reads "assigned" when its value exists and
                                        // the no-value resource text otherwise. The top level
                                        // simply repeats the elevation.
                                        parsedValues.Add(EpanetStructureConstants.Manholes.ELEVATION_STATUS, fieldValue != null ? "assigned" : Properties.Resources.NO_VALUE);
                                        parsedValues.Add(StructureConstants.Manholes.TOP_LEVEL, fieldValue);
                                        parsedValues.Add(StructureConstants.Manholes.TOP_STATUS, fieldValue != null ? "assigned" : Properties.Resources.NO_VALUE);

                                        object bottomLevel = null;
                                        object maxDiameter;
                                        if (diameterValues.TryGetValue(manholeID, out maxDiameter) && (maxDiameter != null) && (fieldValue != null))
                                        {
                                            // Bottom level is elevation minus diameter divided by
                                            // 1000. For example, elevation 120.5 with diameter 300
                                            // gives 120.5 - 0.3 = 120.2. It stays null when the ID
                                            // has no diameter or no elevation.
                                            bottomLevel = Convert.ToDouble(fieldValue) - (Convert.ToDouble(maxDiameter) / 1000d);
                                        }

                                        parsedValues.Add(StructureConstants.Manholes.BOTTOM_LEVEL, bottomLevel);
                                        parsedValues.Add(StructureConstants.Manholes.BOTTOM_STATUS, bottomLevel != null ? "assigned" : Properties.Resources.NO_VALUE);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception) { throw; }
            }
        }

        public override void ImportSection()
        {
            // Same guard as UpdateSection: an empty section imports nothing, not even through the
            // base import.
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                // The base import runs first; connection points are added afterwards into their
                // own feature class.
                base.ImportSection();

                try
                {
                    IFogElement fogElement = m_project.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                    IFeatureClass featureClass = fogElement.ESRIFeatureClass;

                    using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass))
                    {
                        Int32 idIndex = fogElement.Fields.FindESRIIndex(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                        for (int curPos = 0; curPos < m_parsedSection.Count; curPos++)
                        {
                            ParsedValuesSection parsedValues = m_parsedSection[curPos] as ParsedValuesSection;
                            object fieldValue, idValue, pointsValue;
                            // Only entries typed junction (in any case) that have an ID and a
                            // Points list qualify. Merged reservoirs and tanks therefore never
                            // produce connection points.
                            if (parsedValues != null &&
                                parsedValues.TryGetValue(EpanetStructureConstants.Manholes.TYPE, out fieldValue) && fieldValue != null && String.Equals(fieldValue.ToString(), "junction", StringComparison.OrdinalIgnoreCase) &&
                                parsedValues.TryGetValue(StructureConstants.Manholes.MANHOLE_ID, out idValue) &&
                                parsedValues.TryGetValue("Points", out pointsValue))
                            {
                                IFeatureBuffer pointFeature = GdbUtils.CreateFeatureBuffer(featureClass);
                                GdbUtils.SetRowValue(pointFeature, idIndex, idValue);

                                // CreateGeometry receives the user-supplied reference and the
                                // connection-point class's reference. When the result is null or
                                // empty, the buffer is released with no insert and no progress
                                // step.
                                pointFeature.Shape = CreateGeometry((IList<KeyValuePair<double, double>>)pointsValue, UserSpatialReference, fogElement.ESRISpatialReference);
                                if (!GeometryUtils.IsNullOrEmpty(pointFeature.Shape))
                                {
                                    // The object group factory is given each feature before it is
                                    // inserted.
                                    m_project.Structure.ObjectGroupFactory.OnCreatingFeature(pointFeature, fogElement.ESRIFeatureClass);
                                    cursor.InsertFeature(pointFeature);

                                    //step processor bar
                                    Context.StepProgressBar();
                                }
                                CommonUtils.ReleaseComObject(pointFeature);

                            }
                        }
                    }
                    // The class extent is refreshed once, after the insert cursor is disposed. Any
                    // exception in this block is swallowed, so a failure silently ends
                    // connection-point creation after the base import has already run.
                    GdbUtils.UpdateFeatureClassExtent(featureClass);
                }
                catch (Exception) { }
            }
        }

        #endregion
    }
}
