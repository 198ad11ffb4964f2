/*
 * Extends manhole group saving for the Epanet model. Before the save, each edited manhole that
 * requests a point structure type gets its type field set from that request. After the save, the
 * values of manholes edited since the last save are gathered into two maps keyed by manhole id:
 * new catchment ids, and elevation and status pairs. The catchment map updates zone ids in the
 * demand node table. The level map rewrites pipe end levels and slopes, then sets manhole bottom
 * levels, with the second step using the pipe values found by the first.
 */
namespace FOG.Project.FOG4Epanet.Objects.Manhole
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects;

    /// <content>
    /// Implements an EpanetManholeGroupEditing
    /// </content>
    internal sealed class EpanetManholeGroupEditing : EpanetManholeAssociatedGroupEditing
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EpanetManholeGroupEditing"/> class. 
        /// The EpanetManholeGroupEditing class constructor.
        /// </summary>
        public EpanetManholeGroupEditing()
        {
            // The group name ties this handler to the manhole element, the same name the
            // conversion strategy compares against to tell manholes from associated structures.
            this.GroupName = StructureConstants.Manholes.ELEMENT_NAME;
        }

        /// <inheritdoc />
        public override void OnSaving(
            IFogElementGroupEditing groupDescription)
        {
            base.OnSaving(groupDescription);
            UpdateManholeTypeAccordingToConversionRequest(groupDescription);
        }

        /// <summary>
        /// Updates zone id of demand nodes tied to updated manholes
        /// </summary>
        /// <param name="manholeAndCatchmentIds">Assignment request</param>
        private void UpdateZoneIdInDemandNodeTable(Dictionary<string, string> manholeAndCatchmentIds)
        {
            var demandNodeTable = this.ObjectGroupFactory.Project.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            var manholeIdField = demandNodeTable.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
            var catchmentIdField = demandNodeTable.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID];
            
            // The cursor fetches only the id and zone fields, and it skips demand nodes that have
            // no id.
            var filter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(demandNodeTable, true, false, new[] { manholeIdField.InternalName, catchmentIdField.InternalName }),
                string.Format("{0} IS NOT NULL", manholeIdField.ESRIName));

            using (var cursor = FOGCursor.MakeUpdateCursor(demandNodeTable.ESRITable, filter))
            {
                string manholeId;
                string newCatchmentId;
                string existingCatchmentId;
                foreach (IRow row in cursor.Rows)
                {
                    manholeId = (string)GdbUtils.GetRowValue((IRowBuffer)row, manholeIdField.ESRIIndex);
                    // Demand nodes whose id is not among the saved manholes are left untouched.
                    if (!manholeAndCatchmentIds.TryGetValue(manholeId, out newCatchmentId))
                    {
                        continue;
                    }

                    existingCatchmentId = (string)GdbUtils.GetRowValue((IRowBuffer)row, catchmentIdField.ESRIIndex);
                    // Rows that already hold the requested zone are skipped, so only real changes
                    // are written. For example, an entry mapping M1 to Z2 rewrites a row holding
                    // M1 and Z1, but not a row holding M1 and Z2.
                    if (string.Equals(newCatchmentId, existingCatchmentId))
                    {
                        continue;
                    }

                    GdbUtils.SetRowValue(
                        (IRowBuffer)row, catchmentIdField.ESRIIndex, newCatchmentId);
                    cursor.UpdateCurrent();
                }
            }

            // The filter is a COM object. It is released only after the cursor that used it has
            // been disposed.
            CommonUtils.ReleaseComObject(filter);
        }

        /// <summary>
        /// Updates pipe end levels and slopes.
        /// </summary>
        /// <param name="manholeElevations">The manhole elevations.</param>
        private void UpdatePipeSlope(Dictionary<string, ManholeLevels> manholeElevations)
        {
            var pipeLayer = this.ObjectGroupFactory.Project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // Every pipe is visited, with no filter, so each pipe's slope is recomputed and
            // written even when neither end manhole was edited.
            using (var pipeCursor = FOGCursor.MakeUpdateCursor(pipeLayer.ESRIFeatureClass, null))
            {
                foreach (IRow row in pipeCursor.Rows)
                {
                    // The inner diameter is scaled by 1/1000 and kept in a variable named radius,
                    // so 300 becomes 0.3. A null diameter stays null and counts as 0 when the
                    // maximum is taken.
                    var radius = pipeLayer.GetNullableRowValue<double>(row, EpanetStructureConstants.Pipes.INNER_DIAMETER);
                    if (radius.HasValue)
                    {
                        radius = radius.Value / 1000.0;
                    }

                    var fromId = pipeLayer.GetRowValue<string>(row, StructureConstants.Pipes.FROM_MANHOLE_ID);
                    if (fromId != null)
                    {
                        ManholeLevels fromLevels;
                        if (manholeElevations.TryGetValue(fromId, out fromLevels))
                        {
                            // An entry may carry only an elevation or only a status, so each flag
                            // guards its own copy to the pipe end.
                            if (fromLevels.HasElevation)
                            {
                                pipeLayer.SetRowValue(row, StructureConstants.Pipes.FROM_LEVEL, fromLevels.Elevation ?? 0);
                            }

                            if (fromLevels.HasStatus)
                            {
                                pipeLayer.SetRowValue(row, StructureConstants.Pipes.FROM_STATUS, fromLevels.Status);
                            }

                            // ManholeLevels is a reference type, so raising MaxPipeRadius here
                            // changes the dictionary entry that UpdateManholeLevels reads later.
                            // For example, pipes with values 0.2 and 0.3 at one manhole leave 0.3.
                            fromLevels.MaxPipeRadius = Math.Max(fromLevels.MaxPipeRadius ?? 0, radius ?? 0);
                        }
                    }

                    var toId = pipeLayer.GetRowValue<string>(row, StructureConstants.Pipes.TO_MANHOLE_ID);
                    if (toId != null)
                    {
                        ManholeLevels toLevels;
                        if (manholeElevations.TryGetValue(toId, out toLevels))
                        {
                            if (toLevels.HasElevation)
                            {
                                pipeLayer.SetRowValue(row, StructureConstants.Pipes.TO_LEVEL, toLevels.Elevation ?? 0);
                            }

                            if (toLevels.HasStatus)
                            {
                                pipeLayer.SetRowValue(row, StructureConstants.Pipes.TO_STATUS, toLevels.Status);
                            }

                            toLevels.MaxPipeRadius = Math.Max(toLevels.MaxPipeRadius ?? 0, radius ?? 0);
                        }
                    }

                    // Levels and statuses are read back from the row after the writes above. Ends
                    // that are not attached to an edited manhole keep their stored values in the
                    // slope calculation.
                    var fromLevel = pipeLayer.GetNullableRowValue<double>(row, StructureConstants.Pipes.FROM_LEVEL);
                    var toLevel = pipeLayer.GetNullableRowValue<double>(row, StructureConstants.Pipes.TO_LEVEL);
                    var fromStatus = pipeLayer.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Pipes.FROM_STATUS) ?? fogMeasurementTypes.NoData;
                    var toStatus = pipeLayer.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Pipes.TO_STATUS) ?? fogMeasurementTypes.NoData;
                    var slope = 0.0;
                    // Slope is calculated only when both end statuses hold data, and is otherwise
                    // written as 0. Null levels or a null length are passed as 0.
                    if (fromStatus != fogMeasurementTypes.NoData && toStatus != fogMeasurementTypes.NoData)
                    {
                        var length = pipeLayer.GetNullableRowValue<double>(row, StructureConstants.Pipes.LENGTH);
                        slope = this.ObjectGroupFactory.Project.Structure.Network.CalculateSlopeInFormattedUnits(fromLevel ?? 0, toLevel ?? 0, length ?? 0);
                    }

                    pipeLayer.SetRowValue(row, StructureConstants.Pipes.SLOPE, slope);
                    pipeCursor.UpdateCurrent();
                }
            }
        }

        /// <summary>
        /// Updates manhole levels.
        /// </summary>
        /// <param name="manholeElevations">The manhole elevations.</param>
        private void UpdateManholeLevels(Dictionary<string, ManholeLevels> manholeElevations)
        {
            // Both the layer and the manhole group are needed: rows are written through the
            // cursor, and objects the group already holds get the same bottom values.
            var manholeLayer = this.ObjectGroupFactory.Project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var group = this.ObjectGroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);
            var objectsToStore = new List<IFogObject>();

            using (var manholeCursor = FOGCursor.MakeUpdateCursor(manholeLayer.ESRIFeatureClass, null))
            {
                foreach (IRow row in manholeCursor.Rows)
                {
                    var manholeId = manholeLayer.GetRowValue<string>(row, StructureConstants.Manholes.MANHOLE_ID);
                    var status = manholeLayer.GetNullableRowValue<fogMeasurementTypes>(row, EpanetStructureConstants.Manholes.ELEVATION_STATUS) ?? fogMeasurementTypes.NoData;
                    var elevation = manholeLayer.GetNullableRowValue<double>(row, EpanetStructureConstants.Manholes.ELEVATION);
                    // Rows without an id are skipped before UpdateCurrent is reached, so they are
                    // not rewritten.
                    if (string.IsNullOrEmpty(manholeId))
                    {
                        continue;
                    }

                    ManholeLevels levels;
                    // Only manholes in the saved level map get new bottom values. Other rows with
                    // an id still pass through UpdateCurrent unchanged.
                    if (manholeElevations.TryGetValue(manholeId, out levels)
                        && (levels.HasElevation || levels.HasStatus))
                    {
                        var obj = group.FindObjectAmongAlreadyRequested(manholeId);
                        var radius = (levels.MaxPipeRadius ?? 0);
                        // The bottom level uses the elevation and status stored in the row, not
                        // the values in the map. It is the elevation when the status holds data,
                        // else 0, minus the largest connected pipe value. For example, elevation
                        // 120.5 with a measured status and a maximum of 0.4 gives 120.1, while a
                        // NoData status gives -0.4.
                        var manholeBottomElevation = status != fogMeasurementTypes.NoData ? elevation ?? 0 : 0;
                        manholeLayer.SetRowValue(
                            row,
                            StructureConstants.Manholes.BOTTOM_LEVEL,
                            manholeBottomElevation - radius);
                        manholeLayer.SetRowValue(
                            row,
                            StructureConstants.Manholes.BOTTOM_STATUS,
                            status);

                        // A group object for this manhole gets the same bottom values as the row,
                        // so the two do not disagree.
                        if (obj != null)
                        {
                            obj.SetValue(StructureConstants.Manholes.BOTTOM_LEVEL, manholeBottomElevation - radius);
                            obj.SetValue(StructureConstants.Manholes.BOTTOM_STATUS, status);
                            objectsToStore.Add(obj);
                        }
                    }

                    manholeCursor.UpdateCurrent();
                }

                // The collected objects are stored after the row loop, while the update cursor is
                // still open.
                foreach (var obj in objectsToStore)
                {
                    obj.Store();
                }
            }
        }
        

        /// <summary>
        /// Updates manhole type according to conversion request.
        /// </summary>
        /// <param name="groupDescription">The group editing description.</param>
        private static void UpdateManholeTypeAccordingToConversionRequest(
            IFogElementGroupEditing groupDescription)
        {
            // Only edited objects with a point structure type request are changed. The query is
            // lazy and runs in the loop below.
            var manholesAffected = from IEpanetGroupEditedObject o in groupDescription.Objects
                                                      where o.Parameters.ConvertToPointStructureType != null
                                                      select o;
            // The type field's ESRI index is the key into each edited object's Values.
            var typeId = groupDescription.Element.Fields.FindESRIIndex(EpanetStructureConstants.Manholes.TYPE);
            foreach (var manhole in manholesAffected)
            {
                if (manhole.Parameters.ConvertToPointStructureType == null)
                {
                    throw new Exception();
                }

                // The requested enum is converted to its short value and boxed as int before being
                // put into the values.
                manhole.Values[typeId] = (int)(short)manhole.Parameters.ConvertToPointStructureType;
            }
        }
        /// <summary>
        /// Per-manhole data gathered from saved values. The two flags record which of elevation and
        /// status were present, so an entry can update one without the other. MaxPipeRadius stays
        /// null until UpdatePipeSlope finds a connected pipe.
        /// </summary>
        private class ManholeLevels
        {
            public double? Elevation { get; set; }
            public bool HasElevation { get; set; }
            public fogMeasurementTypes Status { get; set; }
            public bool HasStatus { get; set; }
            public bool IsInitialized { get { return this.HasElevation || this.HasStatus; } }
            public double? MaxPipeRadius { get; set; }
        }
        /// <inheritdoc />
        public override void OnSaved(IFogElementGroupEditing groupDescription)
        {
            base.OnSaved(groupDescription);

            // With no description or no objects, there is nothing to pass on to demand nodes,
            // pipes or manhole levels.
            if (groupDescription == null || groupDescription.Objects == null)
            {
                return;
            }

            // Updating zone id in existing demand nodes
            var manholeIdIndex = groupDescription.Element.Fields.FindESRIIndex(StructureConstants.Manholes.MANHOLE_ID);
            // Field indexes are looked up once and then used as keys into each edited object's
            // Values.
            var catchmentIdIndex = groupDescription.Element.Fields.FindESRIIndex(EpanetStructureConstants.Manholes.CATCHMENT_ID);
            var elevationIndex = groupDescription.Element.Fields.FindESRIIndex(EpanetStructureConstants.Manholes.ELEVATION);
            var statusIndex = groupDescription.Element.Fields.FindESRIIndex(EpanetStructureConstants.Manholes.ELEVATION_STATUS);
            var manholeCatchmentPairs = new Dictionary<string, string>();
            var manholeLevels = new Dictionary<string, ManholeLevels>();
            foreach (var e in groupDescription.Objects.Cast<IFogGroupEditedObject>())
            {
                // Objects unchanged since the last save are ignored, so each save passes on only
                // its own edits.
                if (!e.ChangedAfterLastSaving)
                {
                    continue;
                }

                object manholeId;
                // Without a manhole id, an object cannot be matched to pipes or demand nodes.
                if (!e.Values.TryGetValue(manholeIdIndex, out manholeId) || manholeId == null)
                {
                    continue;
                }

                object catchmentId;
                if (e.Values.TryGetValue(catchmentIdIndex, out catchmentId) && catchmentId != null)
                {
                    // The indexer overwrites earlier entries, so when two edited objects share a
                    // manhole id, the later one wins.
                    manholeCatchmentPairs[(string)manholeId] = (string)catchmentId;
                }

                var levels = new ManholeLevels();
                object elevation;
                if (e.Values.TryGetValue(elevationIndex, out elevation) && elevation != null)
                {
                    levels.HasElevation = true;
                    levels.Elevation = (double?)elevation;
                }

                object status;
                if (e.Values.TryGetValue(statusIndex, out status) && status != null)
                {
                    levels.HasStatus = true;
                    // A status that cannot be read as a measurement type is stored as NoData, but
                    // it still counts as present.
                    levels.Status = status.ToNullableEnum<fogMeasurementTypes>() ?? fogMeasurementTypes.NoData;
                }

                // Manholes with neither an elevation nor a status are left out, so their pipes and
                // bottom levels are not touched.
                if (levels.IsInitialized)
                {
                    manholeLevels[(string)manholeId] = levels;
                }
            }

            if (manholeCatchmentPairs.Count > 0)
            {
                this.UpdateZoneIdInDemandNodeTable(manholeCatchmentPairs);
            }

            if (manholeLevels.Count > 0)
            {
                // UpdatePipeSlope runs first because it fills MaxPipeRadius in the shared entries,
                // and UpdateManholeLevels subtracts that value from each bottom level.
                this.UpdatePipeSlope(manholeLevels);
                this.UpdateManholeLevels(manholeLevels);
            }
        }
    }
}
