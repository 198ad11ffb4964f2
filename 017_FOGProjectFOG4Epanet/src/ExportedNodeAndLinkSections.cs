/*
 * Builds the junction, reservoir, tank, pipe and pump sections of an EPANET input file from
 * geodatabase tables. Each sealed class gives ExportedSection three things: the section, its main
 * table, and an ordered column list in which every column names the table and field it is filled
 * from. Each then replaces the inherited query filters with filters that select only the matching
 * manhole, pipe or valve records. The base class reads those tables into per-record dictionaries
 * and into section rows keyed by element ID. The junction and pipe sections override UpdateRows to
 * adjust those rows afterwards, and the pump section overrides GetTableValues to rewrite pump
 * records before they become rows. Cell positions in each row follow the order of the column list,
 * and the junction code depends on that order by index.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// The ExportedJunctionsSection class.
    /// </summary>
    internal sealed class ExportedJunctionSection : ExportedSection
    {
        /// <summary>
        /// Initializes a new instance of the ExportedJunctionsSection class.
        /// </summary>
        /// <param name="calveNia">The <paramref name="calveNia"/>.</param>
        public ExportedJunctionSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Junctions, StructureConstants.Manholes.ELEMENT_NAME, new FOGEpanetInpField[] 
            {
                new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID)),
                new FOGEpanetInpField("Elev", 12, new KeyValuePair<string, string>(StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.ELEVATION)),
                new FOGEpanetInpField("Demand", 12, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.DEMAND)),
                new FOGEpanetInpField("Pattern", 32, new KeyValuePair<string, string>(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, EpanetStructureConstants.DemandNodeTable.PATTERN_ID))
            })
        {
            // Empties the filter map before adding this section's entries, so only the two filters
            // below apply to this section.
            m_queryFiltersData.Clear();
            IFogElement pzTable = m_calveNia.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The resolved geodatabase name of the type field is written directly into the SQL
            // text of the filter.
            string typeField = pzTable.Fields.FindESRIName(EpanetStructureConstants.Manholes.TYPE);
            // The "d" format writes the enum as its integer, so the clause reads like "TYPE IS NOT
            // NULL AND TYPE=n", where TYPE is the resolved field name and n is the Junction value;
            // only manholes of junction type become rows.
            string filter = String.Format("{0} IS NOT NULL AND {1}={2:d}", typeField, typeField, EpanetManholeStructureType.Junction);
            m_queryFiltersData.Add(StructureConstants.Manholes.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Manholes.ELEMENT_NAME, filter, null));

            // No where clause here; the three listed field names are the keys UpdateRows later
            // looks up in each demand-node record to tie nodes to zones and demand types.
            m_queryFiltersData.Add(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME,
                new QueryFilterData(EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME, null, new string[]
                {  EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE }));
        }

        /// <summary>
        /// Runs the base row building, then applies demand zone coefficients, catchment
        /// coefficients and catchment pattern zones to the Demand and Pattern cells of the junction
        /// rows, and finally fills the cells that are still empty.
        /// </summary>
        protected override void UpdateRows(string tableName, IDictionary<string, string[]> inpRows, IList<IDictionary<string, string>> tableValues)
        {
            // The base call fills inpRows with one row per junction before any coefficient or
            // pattern is applied; everything below edits those rows in place.
            base.UpdateRows(tableName, inpRows, tableValues);
            // Any failure in the zone or catchment scaling is passed on to the caller, so a
            // partly scaled section is not exported as if it were complete.
            try
            {
                // With no records or no rows there is nothing to match, and the null-filling pass
                // at the end is skipped as well.
                if (inpRows != null && tableValues != null && tableValues.Count > 0)
                {
                    // Demand Zone
                    Dictionary<string, string> list = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                    // Every demand zone record is read without a filter; each zone whose
                    // coefficient is not 1 adjusts the junctions that the demand-node records list
                    // for it.
                    IFogElement demandZonesTable = m_calveNia.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
                    using (Common.FOGCursor cursor = Common.FOGCursor.MakeSearchCursor(demandZonesTable.ESRITable, null, true))
                    {
                        // Field indexes are resolved once, before the loop, and reused for every
                        // row.
                        int zoneIDIndex = demandZonesTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID);
                        int typeIndex = demandZonesTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);
                        int valueIndex = demandZonesTable.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF);
                        foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
                        {
                            string zoneID = Common.GdbUtils.GetRowValue(row, zoneIDIndex) as string;
                            string type = Common.GdbUtils.GetRowValue(row, typeIndex) as string;
                            // A missing coefficient stays null and fails the test below.
                            double? coeff = (double?)Common.GdbUtils.GetRowValue(row, valueIndex);
                            // A coefficient of exactly 1 would leave demand unchanged, so such
                            // zones are skipped, as are zones without an ID.
                            if (!string.IsNullOrEmpty(zoneID) && coeff.HasValue && coeff.Value != 1)
                            {
                                // Every demand-node record is scanned for each zone, so the work
                                // grows with zones times records.
                                for (int tableRowIndex = 0; tableRowIndex < tableValues.Count; tableRowIndex++)
                                {
                                    IDictionary<string, string> tableRow = tableValues[tableRowIndex];
                                    // A record belongs to this zone only when both its zone ID and
                                    // its demand type equal the zone's values; these ==
                                    // comparisons are ordinal and case-sensitive.
                                    if (tableRow != null && tableRow.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID) && tableRow[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID] == zoneID && tableRow.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE)
                                        && tableRow[EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE] == type && tableRow.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID))
                                    {
                                        string nodeID = tableRow[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                                        // The set holds nodes already adjusted in this pass and
                                        // compares case-insensitively, so a node is changed only
                                        // by the first zone record that matches it; nodes without
                                        // a junction row are ignored. Example: zone Z1 with
                                        // coefficient 1.5 and node N7 whose Demand cell is "10"
                                        // passes 10.0 and 1.5 to ConvertToString, and a later zone
                                        // naming N7 leaves it alone.
                                        if (!string.IsNullOrEmpty(nodeID) && !list.ContainsKey(nodeID) && inpRows.ContainsKey(nodeID))
                                        {
                                            // Index 2 is the Demand column and index 3 is the
                                            // Pattern column, following the field order given to
                                            // the base constructor. The current demand is parsed
                                            // with the invariant culture, so it must already hold
                                            // a '.'-separated number, or the exception is
                                            // passed on by the outer catch.
                                            inpRows[nodeID][2] = ConvertToString(Convert.ToDouble(inpRows[nodeID][2], System.Globalization.NumberFormatInfo.InvariantInfo), coeff);
                                            list.Add(nodeID, null);
                                        }
                                    }
                                }
                            }
                        }
                        // Clearing the set lets the catchment pass below adjust a node again, even
                        // one a demand zone already changed.
                        list.Clear();
                    }
                    // Catchments
                    IFogElement catchmentsTable = m_calveNia.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                    // All catchment features are read without a filter; a catchment matches
                    // demand-node records whose zone ID equals its catchment ID, whatever their
                    // demand type.
                    using (Common.FOGCursor cursor = Common.FOGCursor.MakeSearchCursor(catchmentsTable.ESRIFeatureClass, null, true))
                    {
                        int zoneIDIndex = catchmentsTable.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID);
                        int coefIndex = catchmentsTable.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
                        int patternZoneIndex = catchmentsTable.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID);
                        // Collects the IDs of patterns created in this pass, so that a second node
                        // with the same base pattern in the same catchment reuses a pattern
                        // instead of creating a new one.
                        List<string> exisitedPatternList = new List<string>();
                        foreach (ESRI.ArcGIS.Geodatabase.IFeature feature in cursor.Features)
                        {
                            string catchmentDemandZone = Common.GdbUtils.GetRowValue(feature, zoneIDIndex) as string;
                            string catchmentPatternZone = Common.GdbUtils.GetRowValue(feature, patternZoneIndex) as string;
                            double? coeff = (double?)Common.GdbUtils.GetRowValue(feature, coefIndex);
                            // Catchments without an ID cannot match any record and are skipped.
                            if (!string.IsNullOrEmpty(catchmentDemandZone))
                            {
                                for (int tableRowIndex = 0; tableRowIndex < tableValues.Count; tableRowIndex++)
                                {
                                    IDictionary<string, string> tableRow = tableValues[tableRowIndex];
                                    if (tableRow != null && tableRow.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID) && tableRow[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID] == catchmentDemandZone &&
                                        tableRow.ContainsKey(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID))
                                    {
                                        string nodeID = tableRow[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                                        // Each node is handled only by the first catchment that
                                        // matches it; later catchments skip it because of the set.
                                        if (!string.IsNullOrEmpty(nodeID) && !list.ContainsKey(nodeID) && inpRows.ContainsKey(nodeID))
                                        {
                                            // As with demand zones, the catchment coefficient
                                            // applies only when present and not 1.
                                            if (coeff.HasValue && coeff.Value != 1)
                                            {
                                                inpRows[nodeID][2] = ConvertToString(Convert.ToDouble(inpRows[nodeID][2], System.Globalization.NumberFormatInfo.InvariantInfo), coeff);
                                            }
                                            // A catchment with no pattern zone leaves the node's
                                            // Pattern cell as it is.
                                            if (!string.IsNullOrEmpty(catchmentPatternZone))
                                            {
                                                // Looks for the pattern whose ID equals the node's
                                                // current Pattern cell, which the base class filled
                                                // from the demand-node pattern ID.
                                                foreach (Pattern pattern in Patterns.Values)
                                                {
                                                    if (pattern != null && !string.IsNullOrEmpty(pattern.ID) && pattern.ID == inpRows[nodeID][3])
                                                    {
                                                        string pmID;
                                                        // The reuse check looks for the pattern's complex
                                                        // name for this catchment, while the list below
                                                        // stores the new pattern's ID; the else branch is
                                                        // reached only when those two strings are equal.
                                                        if (!exisitedPatternList.Contains(pattern.GetComplexName(catchmentDemandZone)))
                                                        {
                                                            // When the pattern zone names no known pattern, the
                                                            // loop ends and the node keeps its current pattern.
                                                            if (!Patterns.ContainsKey(catchmentPatternZone))
                                                            {
                                                                break;
                                                            }
                                                            // Derives a new pattern from the node's base
                                                            // pattern, the catchment ID and the pattern-zone
                                                            // pattern, then registers it in Patterns under its
                                                            // own ID.
                                                            Pattern newPattern = pattern.GenerateExportedPattern(catchmentDemandZone, Patterns[catchmentPatternZone]);
                                                            pmID = newPattern.ID;
                                                            // Patterns changes while Patterns.Values is being
                                                            // enumerated; the break below ends that loop
                                                            // immediately afterwards, so enumeration never
                                                            // continues past the change.
                                                            Patterns.Add(newPattern.ID, newPattern);
                                                            exisitedPatternList.Add(newPattern.ID);
                                                        }
                                                        else
                                                        {
                                                            // Reuses the pattern created earlier for this base
                                                            // pattern and catchment.
                                                            pmID = pattern.GetComplexName(catchmentDemandZone);
                                                        }
                                                        inpRows[nodeID][3] = pmID;
                                                        break;
                                                    }
                                                }
                                            }
                                            // The node is marked even when neither a coefficient
                                            // nor a pattern changed it, so no later catchment can
                                            // touch it.
                                            list.Add(nodeID, null);
                                        }
                                    }
                                }
                            }
                        }
                        exisitedPatternList.Clear();
                    }

                    list.Clear();
                    // Every junction row, matched or not, gets "0" for an empty Demand cell and an
                    // empty string for an empty Pattern cell, so neither is written as null.
                    foreach (string[] itemRow in inpRows.Values)
                    {
                        if (itemRow[2] == null)
                        {
                            itemRow[2] = "0";
                        }
                        if (itemRow[3] == null)
                        {
                            itemRow[3] = "";
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// The ExportedReservoirSection class.
    /// </summary>
    internal sealed class ExportedReservoirSection : ExportedSection
    {
        /// <summary>
        /// Initializes a new instance of the ExportedReservoirSection class.
        /// </summary>
        /// <param name="calveNia">The <paramref name="calveNia"/>.</param>
        public ExportedReservoirSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Reservoirs, StructureConstants.Reservoirs.ELEMENT_NAME, new FOGEpanetInpField[] 
            {
                new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(StructureConstants.Reservoirs.ELEMENT_NAME, StructureConstants.Reservoirs.RESERVOIR_ID)),
                new FOGEpanetInpField("Head", 12, new KeyValuePair<string, string>(StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.ELEVATION)),
                new FOGEpanetInpField("Pattern", 32, new KeyValuePair<string, string>(StructureConstants.Reservoirs.ELEMENT_NAME, EpanetStructureConstants.Reservoirs.PATTERN_ID)),
            })
        {
            // Reservoir rows come from every reservoir record, with no where clause.
            m_queryFiltersData.Clear();
            m_queryFiltersData.Add(StructureConstants.Reservoirs.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Reservoirs.ELEMENT_NAME, null, null));
            // The Head column is read from the manhole elevation, so the manholes table is queried
            // too.
            IFogElement pzTable = m_calveNia.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            string typeField = pzTable.Fields.FindESRIName(EpanetStructureConstants.Manholes.TYPE);
            // Both placeholders use index 0 for the field name, so the clause reads like "(TYPE IS
            // NOT NULL) AND (TYPE=n)", with n the integer value of Reservoir.
            string filter = String.Format("({0} IS NOT NULL) AND ({0}={1:d})", typeField, EpanetManholeStructureType.Reservoir);
            m_queryFiltersData.Add(StructureConstants.Manholes.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Manholes.ELEMENT_NAME, filter, new string[] { StructureConstants.Manholes.MANHOLE_ID }));
        }
    }

    /// <summary>
    /// The ExportedTankSection class.
    /// </summary>
    internal sealed class ExportedTankSection : ExportedSection
    {
        /// <summary>
        /// Initializes a new instance of the ExportedTankSection class.
        /// </summary>
        /// <param name="calveNia">The <paramref name="calveNia"/>.</param>
        public ExportedTankSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Tanks, EpanetStructureConstants.Tanks.ELEMENT_NAME, new FOGEpanetInpField[] 
            {
                new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.TANK_ID)),
                new FOGEpanetInpField("Elevation", 12, new KeyValuePair<string, string>(StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Manholes.ELEVATION)),
                new FOGEpanetInpField("InitLevel", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.INITIAL_LEVEL)),
                new FOGEpanetInpField("MinLevel", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.MIN_LEVEL)),
                new FOGEpanetInpField("MaxLevel", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.MAX_LEVEL)),
                new FOGEpanetInpField("Diameter", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.DIAMETER)),
                new FOGEpanetInpField("MinVol", 12, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.MIN_VOLUME)),
                new FOGEpanetInpField("VolCurve", 32, new KeyValuePair<string, string>(EpanetStructureConstants.Tanks.ELEMENT_NAME, EpanetStructureConstants.Tanks.VOLUME_CURVE))
            })
        {
            // Same layout as the reservoir section: all tank records, plus manholes of tank type
            // that supply the Elevation column.
            m_queryFiltersData.Clear();
            m_queryFiltersData.Add(EpanetStructureConstants.Tanks.ELEMENT_NAME,
                new QueryFilterData(EpanetStructureConstants.Tanks.ELEMENT_NAME, null, null));
            IFogElement pzTable = m_calveNia.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            string typeField = pzTable.Fields.FindESRIName(EpanetStructureConstants.Manholes.TYPE);
            // The "d" format writes the Tank enum value as its integer.
            string filter = String.Format("({0} IS NOT NULL) AND ({0}={1:d})", typeField, EpanetManholeStructureType.Tank);
            m_queryFiltersData.Add(StructureConstants.Manholes.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Manholes.ELEMENT_NAME, filter, new string[] { StructureConstants.Manholes.MANHOLE_ID }));
        }
    }

    /// <summary>
    /// The ExportedPipeSection class.
    /// </summary>
    internal sealed class ExportedPipeSection : ExportedSection
    {
        /// <summary>
        /// Initializes a new instance of the ExportedPipesSection class.
        /// </summary>
        /// <param name="calveNia">The <paramref name="calveNia"/>.</param>
        public ExportedPipeSection(ICalveNia calveNia, double factor)
            : base(calveNia, InputSections.Pipes, StructureConstants.Pipes.ELEMENT_NAME, new FOGEpanetInpField[] 
            {
                new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID)),
                new FOGEpanetInpField("Node1", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_MANHOLE_ID)),
                new FOGEpanetInpField("Node2", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_MANHOLE_ID)),
                new FOGEpanetInpField("Length", 12, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.MANUAL_LENGTH)),
                new FOGEpanetInpField("Diameter",12, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.INNER_DIAMETER)),
                new FOGEpanetInpField("Roughness", 12, factor, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.ROUGHNESS_COEFF)),
                new FOGEpanetInpField("MinorLoss", 12, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.LOSS_COEFF)),
                new FOGEpanetInpField("Status", 6, new KeyValuePair<string, string>(EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.STATUS))
            })
        {
            m_queryFiltersData.Clear();
            IFogElement pipesTable = m_calveNia.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string typeField = pipesTable.Fields.FindESRIName(StructureConstants.Pipes.TYPE);
            // The int cast produces the same integer text as the "d" format used in the other
            // sections; only pipes of plain pipe type become rows.
            string filter = String.Format("({0} IS NOT NULL) AND ({0}={1})", typeField, (int)EpanetPipeStructureType.Pipe);
            m_queryFiltersData.Add(StructureConstants.Pipes.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Pipes.ELEMENT_NAME, filter, null));


            // Valves are queried too because the Status column of each pipe row maps to the valves
            // table; only valves with a non-null ID are read.
            IFogElement valvesTable = m_calveNia.Structure[EpanetStructureConstants.Valves.ELEMENT_NAME];
            string valveIDField = valvesTable.Fields.FindESRIName(EpanetStructureConstants.Valves.VALVE_ID);
            string valveFilter = String.Format("({0} IS NOT NULL)", valveIDField);
            m_queryFiltersData.Add(EpanetStructureConstants.Valves.ELEMENT_NAME,
                new QueryFilterData(EpanetStructureConstants.Valves.ELEMENT_NAME, valveFilter, new string[]
                { EpanetStructureConstants.Valves.VALVE_ID }));
        }

        /// <summary>
        /// Handles the valves table itself and passes every other table to the base class, so
        /// base.UpdateRows never sees valve records.
        /// </summary>
        protected override void UpdateRows(string tableName, IDictionary<string, string[]> inpRows, IList<IDictionary<string, string>> tableValues)
        {
            // Null inputs or an empty table name cause no change at all.
            if (inpRows != null && tableValues != null && !string.IsNullOrEmpty(tableName))
            {
                if (String.Equals(tableName, EpanetStructureConstants.Valves.ELEMENT_NAME))
                {
                    // Position of the Status cell within a pipe row, taken from the column list
                    // rather than hard-coded.
                    int statusIndex = GetInpFieldIndex(EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.STATUS);
                    // Records which pipe rows got their status from a valve; only the keys matter.
                    Dictionary<string, object> dict = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                    foreach (IDictionary<string, string> record in tableValues)
                    {
                        string key;
                        string[] val;
                        // A valve affects a pipe row only when its VALVE_ID equals that row's key,
                        // and only when the row is long enough to hold the Status cell.
                        if (record.TryGetValue(EpanetStructureConstants.Valves.VALVE_ID, out key) && inpRows.TryGetValue(key, out val) && val.Length > statusIndex)
                        {
                            string value;
                            // A valve record with no status entry is written as "Open".
                            if (!record.TryGetValue(EpanetStructureConstants.Valves.STATUS, out value))
                            {
                                value = "Open";
                            }
                            // "Check valve" in any letter case is written as "CV"; any other
                            // status text is copied unchanged. Example: "check valve" becomes
                            // "CV", while "Closed" stays "Closed".
                            if (string.Equals(value, "Check valve", StringComparison.CurrentCultureIgnoreCase))
                            {
                                value = "CV";
                            }
                            val[statusIndex] = value;
                            dict[key] = null;
                        }
                    }

                    // Once the valves are applied, every pipe row without a matching valve is set
                    // to "Open", and an empty minor loss becomes "0". For example, a pipe with no
                    // valve and no loss coefficient ends with "Open" and "0". These defaults are
                    // set only while the valves table is being processed.
                    int lossIndex = GetInpFieldIndex(StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.LOSS_COEFF);
                    foreach (KeyValuePair<string, string[]> row in inpRows)
                    {
                        if (!dict.ContainsKey(row.Key))
                        {
                            row.Value[statusIndex] = "Open";
                        }
                        if (string.IsNullOrEmpty(row.Value[lossIndex]))
                        {
                            row.Value[lossIndex] = "0";
                        }
                    }
                }
                else
                {
                    // Pipe records and any other table are turned into rows by the base class.
                    base.UpdateRows(tableName, inpRows, tableValues);
                }
            }
        }
    }

    /// <summary>
    /// The ExportedPumpSection class.
    /// </summary>
    internal sealed class ExportedPumpSection : ExportedSection
    {
        /// <summary>
        /// Initializes a new instance of the ExportedPumpsSection class.
        /// </summary>
        /// <param name="calveNia">The <paramref name="calveNia"/>.</param>
        public ExportedPumpSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Pumps, StructureConstants.Pumps.ELEMENT_NAME, new FOGEpanetInpField[] 
            {
                new FOGEpanetInpField("ID", 32, new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, StructureConstants.Pumps.PUMP_ID)),
                new FOGEpanetInpField("Node1", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_MANHOLE_ID)),
                new FOGEpanetInpField("Node2", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_MANHOLE_ID)),
                new FOGEpanetInpField("Parameters", -1, new KeyValuePair<string, string>("", "")),
                new FOGEpanetInpField("POWER", 0, new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.POWER)),
                new FOGEpanetInpField("HEAD", 0, new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.PUMP_CURVE)),
                new FOGEpanetInpField("SPEED", 0, new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.PUMP_SPEED)),
                new FOGEpanetInpField("PATTERN", 0, new KeyValuePair<string, string>(StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.Pumps.PUMP_PATTERN))
            })
        {
            // All pump records are read; Node1 and Node2 map to the pipes table, which is queried
            // for pipes of pump type only.
            m_queryFiltersData.Clear();
            m_queryFiltersData.Add(StructureConstants.Pumps.ELEMENT_NAME,
                new QueryFilterData(StructureConstants.Pumps.ELEMENT_NAME, null, null));
            IFogElement pipesTable = m_calveNia.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string typeField = pipesTable.Fields.FindESRIName(StructureConstants.Pipes.TYPE);
            string filter = String.Format("{0}={1}", typeField, (int)EpanetPipeStructureType.Pump);
            // The pipes filter is keyed by the element's internal name and asks for the face ID
            // field.
            m_queryFiltersData.Add(pipesTable.InternalName,
                new QueryFilterData(pipesTable.InternalName, filter, new string[] { pipesTable.Fields.FaceIDFieldName }));
        }

        /// <summary>
        /// Lets the base class read the table and then, for the pumps table only, sets each pump's
        /// curve or power according to its type, so that the HEAD and POWER columns are not both
        /// filled for the types handled below.
        /// </summary>
        protected override IList<IDictionary<string, string>> GetTableValues(string fogTableName)
        {
            IList<IDictionary<string, string>> tableValues = base.GetTableValues(fogTableName);
            // Other tables, and an empty pump result, are returned unchanged.
            if (tableValues != null && tableValues.Count > 0 && fogTableName == StructureConstants.Pumps.ELEMENT_NAME)
            {
                // Despite its name, field holds the pumps element, not a field.
                IFogElement field = (m_calveNia).Structure[fogTableName];
                IFogField faceIDField = field.Fields.FaceIDField;
                IFogField pumpType = field.Fields[EpanetStructureConstants.Pumps.TYPE];
                IFogField pumpCurve = field.Fields[EpanetStructureConstants.Pumps.PUMP_CURVE];
                IFogField pressureLiftCurve = field.Fields[EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE];
                // Takes a SQL function name from the workspace's own SQL syntax, so the where
                // clause uses the spelling of that database.
                string functionName = ((ESRI.ArcGIS.Geodatabase.ISQLSyntax)field.Workspace).GetFunctionName((ESRI.ArcGIS.Geodatabase.esriSQLFunctionName)43);
                // Only pumps for which that function of the face ID exceeds zero are read; the
                // clause looks like "(F(FACEID)>0)", with F the returned name.
                string faceIDCond = string.Format("({0}({1})>0)", functionName, faceIDField.ESRIName);

                // Limits the cursor to the object ID, the face ID, the type and both curve fields.
                ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter = Common.GdbUtils.CreateQueryFilter(
                    Common.FOGCursor.MakeFieldsList(new string[] { field.Fields.OIDFieldName, faceIDField.ESRIName, pumpType.ESRIName, pressureLiftCurve.ESRIName, pumpCurve.ESRIName }), faceIDCond);

                using (Common.FOGCursor cursor = Common.FOGCursor.MakeSearchCursor(field.ESRITable, queryFilter, true))
                {
                    foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
                    {
                        // Pump rows from the geodatabase are tied to the base records by face ID.
                        string pumpfaceID = (string)Common.GdbUtils.GetRowValue(row, faceIDField.ESRIIndex);
                        for (int tableRowIndex = 0; tableRowIndex < tableValues.Count; tableRowIndex++)
                        {
                            IDictionary<string, string> tableRow = tableValues[tableRowIndex];
                            string pumpfaceIDCatch = null;
                            // Face IDs compare case-insensitively; only the first record with the
                            // same face ID is updated, and the search then stops.
                            if (tableRow != null && tableRow.TryGetValue(faceIDField.InternalName, out pumpfaceIDCatch) &&
                                string.Equals(pumpfaceID, pumpfaceIDCatch, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // CurveBased is passed as the fallback value for the conversion of
                                // the stored type.
                                int pumpTypeValue = Common.FogValuesConverter.ToInteger(Common.GdbUtils.GetRowValue(row, pumpType.ESRIIndex), (int)EpanetPumpType.CurveBased);
                                switch (pumpTypeValue)
                                {
                                    // Curve-based pumps export their pump curve in the HEAD column
                                    // and clear POWER.
                                    case (int)EpanetPumpType.CurveBased:
                                        {
                                            string curveValue = (string)Common.GdbUtils.GetRowValue(row, pumpCurve.ESRIIndex);
                                            tableRow[EpanetStructureConstants.Pumps.PUMP_CURVE] = curveValue;
                                            tableRow[EpanetStructureConstants.Pumps.POWER] = null;
                                            break;
                                        }
                                    // Constant-energy pumps keep POWER and clear the curve.
                                    case (int)EpanetPumpType.ConstantEnergy:
                                        tableRow[EpanetStructureConstants.Pumps.PUMP_CURVE] = null;
                                        break;
                                    // Constant-pressure-lift pumps put their pressure-lift curve
                                    // where the pump curve goes and clear POWER; any type value
                                    // not listed here leaves the record unchanged.
                                    case (int)EpanetPumpType.ConstantPressureLift:
                                        {
                                            string pressureLiftCurveValue = (string)Common.GdbUtils.GetRowValue(row, pressureLiftCurve.ESRIIndex);
                                            tableRow[EpanetStructureConstants.Pumps.PUMP_CURVE] = pressureLiftCurveValue;
                                            tableRow[EpanetStructureConstants.Pumps.POWER] = null;
                                            break;
                                        }
                                }
                                break;
                            }
                        }
                    }
                }
                // The COM query filter is released after the using block has disposed of the
                // cursor that used it.
                Common.CommonUtils.ReleaseComObject(queryFilter);
            }
            // The returned list is the base list, modified in place.
            return tableValues;
        }
    }
}
