using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Encapsulates the logic for resetting consumers that are allocated to demand nodes.
    /// </summary>
    internal class DemandAllocationResetter
    {
        #region Constants

        /// <summary>
        /// Demand type in the demand node table that is a population.
        /// </summary>
        public const string POPULATION_DEMAND_TYPE_ID = "Population";

        /// <summary>
        /// Demand type in the demand node table that is an industry.
        /// </summary>
        public const string INDUSTRY_DEMAND_TYPE_ID = "Industry";

        /// <summary>
        /// Demand type in the demand node table that is a meter.
        /// </summary>
        public const string METER_DEMAND_TYPE_ID = "Meter";

        #endregion

        /// <summary>
        /// Names of the elements that hold consumers.
        /// </summary>
        private static readonly string[] m_consumerElementNames = new string[]
        {
            EpanetStructureConstants.Populations.ELEMENT_NAME,
            EpanetStructureConstants.Industries.ELEMENT_NAME,
            EpanetStructureConstants.Meters.ELEMENT_NAME
        };

        /// <summary>
        /// Repopulated when ResetAllocatedDemands is called, contains the ids of all demand nodes in the
        /// entire structure, including those with no consumers.
        /// </summary>
        private HashSet<string> m_allDemandNodes;

        /// <summary>
        /// Populated by <see cref="CollectConsumersToExcludeFromReset"/> and then used by various other methods.
        /// Contains the ids of consumers that were manually allocated and should not be included
        /// when a reset is carried out.
        /// </summary>
        private HashSet<string> m_excludedConsumers = new HashSet<string>();

        public IFogStructure Structure { get; set; }

        public EpanetCatchmentEngine CatchmentEngine { get; set; }

        /// <summary>
        /// Resets allocations for the demand nodes found by CollectParticipatingDemandIds, which
        /// honours the current selection when SelectedDemandNodesOnly is set.
        /// </summary>
        public void ResetAllocatedDemands(ResetAllocatedDemandsParameters parameters)
        {
            var demandNodeIDs = CollectParticipatingDemandIds(parameters);
            ResetAllocatedDemands(parameters, demandNodeIDs);
        }

        /// <summary>
        /// The order matters: links are deleted first because that step yields the consumer ids
        /// whose attributes are then cleared, and zones are recalculated last so they see the
        /// cleared state.
        /// </summary>
        public void ResetAllocatedDemands(ResetAllocatedDemandsParameters parameters, HashSet<string> demandNodeIDs)
        {
            // Rebuilt on every call so IsValidNotIncludedNodeId tests against the structure as it
            // is now, not as it was on an earlier reset.
            m_allDemandNodes = CollectAllDemandIds();

            // Manually allocated consumers won't be reset at all, so they can be excluded from various operations.
            if (!parameters.ResetManuallyAssignedDemands)
            {
                // Replaces the set, so a consumer excluded on a previous call is not carried over.
                m_excludedConsumers = CollectConsumersToExcludeFromReset();
            }
            else
            {
                // With manual allocations included in the reset, an empty set means no demand row
                // is spared for being manual.
                m_excludedConsumers.Clear();
            }

            // Returns only consumers whose demand rows were deleted; consumers with no deleted row
            // keep their pipe and node links.
            var consumerIDs = ResetLinksBetweenNodesAndConsumers(demandNodeIDs);
            ResetConsumerAttributes(consumerIDs);
            RecalculateDemandZones(demandNodeIDs);

            // Refreshing consumers is unnecessary because all calls that require refreshing happen within this method
            // and its caller chain, and not by external callers in the UI layer that share the consumer elements.

            // Refreshing demand nodes is important because the structure's table cache is not updated by the
            // above operations on the main catchment elements.
            var demandNodeElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            // Passing true forces the cached demand node table to reload after rows were deleted
            // through a cursor.
            demandNodeElement.Refresh(true);
        }

        /// <summary>
        /// Collects the distinct connection point ids of the demand nodes taking part; with
        /// SelectedDemandNodesOnly this goes through the layer so only selected features are read.
        /// </summary>
        private HashSet<string> CollectParticipatingDemandIds(ResetAllocatedDemandsParameters parameters)
        {
            var results = new HashSet<string>();

            var connectionsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            var connectionsIDField = connectionsElement.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID];

            var queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(
                    connectionsElement,
                    true,
                    false,
                    StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                // Avoid unassigned (null) connection point IDs (which potentially aren't even possible).
                string.Format(
                    "{0} IS NOT NULL",
                    connectionsIDField.ESRIName));
            // The feature layer rather than the feature class is used here because the selection
            // belongs to the layer.
            using (var cursor = FOGCursor.MakeSearchCursor(connectionsElement.ESRIFeatureLayer, queryFilter, true, parameters.SelectedDemandNodesOnly ? CursorOptions.SelectedOnly : CursorOptions.Default))
            {
                foreach (var row in cursor.Rows)
                {
                    string connectionPointID = connectionsElement.GetRowValue<string>(row, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    if (!results.Contains(connectionPointID))
                    {
                        results.Add(connectionPointID);
                    }
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);

            return results;
        }

        /// <summary>
        /// Collects every non-null connection point id in the feature class regardless of
        /// selection; an empty table yields an empty set.
        /// </summary>
        private HashSet<string> CollectAllDemandIds()
        {
            var results = new HashSet<string>();

            var connectionsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            var connectionsIDField = connectionsElement.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID];

            var queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(
                    connectionsElement,
                    true,
                    false,
                    StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                // Avoid unassigned (null) connection point IDs (which potentially aren't even possible).
                string.Format(
                    "{0} IS NOT NULL",
                    connectionsIDField.ESRIName));
            using (var cursor = FOGCursor.MakeSearchCursor(connectionsElement.ESRIFeatureClass, queryFilter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    string connectionPointID = connectionsElement.GetRowValue<string>(row, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    if (!results.Contains(connectionPointID))
                    {
                        results.Add(connectionPointID);
                    }
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);

            return results;
        }

        /// <summary>
        /// Collects face ids of consumers whose allocation method is UserSelectedNode or
        /// UserSelectedPipe, across populations, industries and meters together.
        /// </summary>
        private HashSet<string> CollectConsumersToExcludeFromReset()
        {
            var results = new HashSet<string>();

            // Iterate rows in each consumer element.
            foreach (string consumerElementName in m_consumerElementNames)
            {
                var consumerElement = Structure[consumerElementName];
                var faceIdField = consumerElement.Fields.FaceIDField;
                var fieldsList = FOGCursor.MakeFieldsList(
                    consumerElement,
                    true,
                    false,
                    consumerElement.Fields.FaceIDField.InternalName,
                    EpanetStructureConstants.Consumer.ALLOCATION_METHOD);
                // The enum values are written as shorts because the allocation method field holds
                // them as numbers.
                var queryFilter = GdbUtils.CreateQueryFilter(
                    fieldsList,
                    string.Format(
                        "({0} IS NOT NULL) AND ({1} IN ({2},{3}))",
                        faceIdField.ESRIName,
                        consumerElement.Fields.FindESRIName(EpanetStructureConstants.Consumer.ALLOCATION_METHOD),
                        (short)DemandNodeAllocationMethod.UserSelectedNode,
                        (short)DemandNodeAllocationMethod.UserSelectedPipe));
                using (var cursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, queryFilter))
                {
                    foreach (var feature in cursor.Features)
                    {
                        var faceId = consumerElement.GetRowValue<string>(feature, consumerElement.Fields.FaceIDField.InternalName);
                        if (!results.Contains(faceId))
                        {
                            results.Add(faceId);
                        }
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
            }

            return results;
        }

        /// <summary>
        /// Recalculates the demand zones of the demand nodes identified in the parameter.
        /// </summary>
        /// <param name="demandNodeIDs">Contains the connection point IDs of the demand nodes whose
        /// demand zones are to be recalculated.</param>
        private void RecalculateDemandZones(HashSet<string> demandNodeIDs)
        {
            // A set, so a catchment shared by several affected manholes is recalculated once.
            var catchmentIDs = new HashSet<string>();

            var manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var manholeIDField = manholeElement.Fields.FaceIDField;
            var catchmentIDField = manholeElement.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];

            var queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(
                    manholeElement.Fields.OIDFieldName,
                    manholeIDField.ESRIName,
                    catchmentIDField.ESRIName),
                string.Format(
                    "({0} IS NOT NULL) AND ({1} IS NOT NULL)",
                    manholeIDField.ESRIName,
                    catchmentIDField.ESRIName));
            // Manholes whose face id or catchment id is null are skipped by the filter, so their
            // nodes trigger no recalculation.
            using (var cursor = FOGCursor.MakeSearchCursor(manholeElement.ESRIFeatureClass, queryFilter, true))
            {
                foreach (var row in cursor.Features)
                {
                    string connectionPointIDForManhole = (string)GdbUtils.GetRowValue(row, manholeIDField.ESRIIndex);
                    // Manhole face ids are compared with connection point ids, so the two are
                    // expected to share values.
                    if (demandNodeIDs.Contains(connectionPointIDForManhole))
                    {
                        var catchmentIDForManhole = (string)GdbUtils.GetRowValue(row, catchmentIDField.ESRIIndex);
                        catchmentIDs.Add(catchmentIDForManhole);
                    }
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);

            foreach (var catchmentID in catchmentIDs)
            {
                // Runs only after all catchment ids are gathered, so no catchment is recalculated
                // while the manhole cursor is still open.
                CatchmentEngine.CalculateCatchment(catchmentID);
            }
        }

        /// <summary>
        /// Resets the attributes of all consumers specified in the parameter.
        /// </summary>
        /// <param name="consumerIDs">Contains the face ids of consumers to reset.</param>
        private void ResetConsumerAttributes(HashSet<string> consumerIDs)
        {
            foreach (var consumerElementName in m_consumerElementNames)
            {
                var consumerElement = Structure[consumerElementName];
                var consumerIDField = consumerElement.Fields.FaceIDField;
                var pipeIDField = consumerElement.Fields["PipeID"];
                var demandNodeIDField = consumerElement.Fields["DemandNodeID"];

                var queryFilter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(
                        consumerElement,
                        true,
                        false,
                        consumerIDField.InternalName,
                        pipeIDField.InternalName,
                        demandNodeIDField.InternalName,
                        EpanetStructureConstants.Consumer.ALLOCATION_METHOD),
                    string.Format(
                        "{0} IS NOT NULL",
                        consumerIDField.ESRIName));
                using (var cursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, queryFilter))
                {
                    foreach (var row in cursor.Features)
                    {
                        var consumerID = consumerElement.GetRowValue<string>(row, consumerIDField.InternalName);
                        if (consumerIDs.Contains(consumerID))
                        {
                            GdbUtils.SetRowValue(row, pipeIDField.ESRIIndex, null);
                            GdbUtils.SetRowValue(row, demandNodeIDField.ESRIIndex, null);

                            var originalAllocationMethod = consumerElement.GetNullableRowValue<DemandNodeAllocationMethod>(
                                row,
                                EpanetStructureConstants.Consumer.ALLOCATION_METHOD);
                            // Manual methods fall back to Nearest once their links are cleared;
                            // other methods and a null method are kept.
                            if (originalAllocationMethod == DemandNodeAllocationMethod.UserSelectedNode || originalAllocationMethod == DemandNodeAllocationMethod.UserSelectedPipe)
                            {
                                consumerElement.SetRowValue(row, EpanetStructureConstants.Consumer.ALLOCATION_METHOD, (short)DemandNodeAllocationMethod.Nearest);
                            }

                            // Writes are only committed for matching rows, so unmatched rows cost
                            // no update.
                            cursor.UpdateCurrent();
                        }
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Removes links between nodes and consumers that relate to nodes that will recalculate their
        /// allocated consumers.
        /// </summary>
        /// <param name="demandNodeIDs">Contains the set of demand node ids that will have their
        /// associated consumers cleared out and reassigned.</param>
        /// <returns>The collection of all consumer ids linked to the cleared nodes.  This is repopulated
        /// if this function is called repeatedly.</returns>
        private HashSet<string> ResetLinksBetweenNodesAndConsumers(HashSet<string> demandNodeIDs)
        {
            var results = new HashSet<string>();

            var demandNodeElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            var demandNodeIDField = demandNodeElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
            var demandTypeField = demandNodeElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE];

            // Prepare a hash set of demand types that correspond to consumers and therefore should be considered for the purposes of deletion.
            var consumerDemandTypeIDs = new HashSet<string>() {
                POPULATION_DEMAND_TYPE_ID,
                INDUSTRY_DEMAND_TYPE_ID,
                METER_DEMAND_TYPE_ID
            };

            var queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(
                    demandNodeElement,
                    true,
                    false,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID,
                    EpanetStructureConstants.DemandNodeTable.CONSUMER_ID,
                    EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE),
                string.Format(
                    "({0} IS NOT NULL) AND ({1} IN ('{2}','{3}','{4}'))",
                    demandNodeIDField.ESRIName,
                    demandTypeField.ESRIName,
                    POPULATION_DEMAND_TYPE_ID,
                    INDUSTRY_DEMAND_TYPE_ID,
                    METER_DEMAND_TYPE_ID));
            using (var cursor = FOGCursor.MakeUpdateCursor(demandNodeElement.ESRIFeatureClass, queryFilter))
            {
                foreach (var row in cursor.Rows)
                {
                    string demandNodeID = demandNodeElement.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                    string demandType = demandNodeElement.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
                    // The type check repeats the query filter; together with the node check it
                    // keeps rows for valid nodes outside the set, e.g. with set {A} a row for
                    // known node B survives while rows for A or an unknown node are deleted.
                    if (!consumerDemandTypeIDs.Contains(demandType) || !IsValidNotIncludedNodeId(demandNodeIDs, demandNodeID))
                    {
                        string consumerID = demandNodeElement.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
                        // Rows with no consumer id are always deleted when they reach here, since
                        // they cannot match an excluded consumer.
                        if (consumerID == null || !m_excludedConsumers.Contains(consumerID))
                        {
                            // Null consumer ids are not returned, so ResetConsumerAttributes never
                            // looks them up.
                            if (consumerID != null && !results.Contains(consumerID))
                            {
                                results.Add(consumerID);
                            }
                            cursor.DeleteCurrent();
                        }
                    }
                }
            }
            CommonUtils.ReleaseComObject(queryFilter);

            return results;
        }

        /// <summary>
        /// Returns true if the given node ID is valid, not null, exists in the entire structure, but is not
        /// contained within the given subset of nodes.
        /// </summary>
        private bool IsValidNotIncludedNodeId(HashSet<string> demandNodeIDs, string demandNodeID)
        {
            // A null node id returns false, so its row is treated as one to delete.
            return demandNodeID != null && m_allDemandNodes.Contains(demandNodeID) && !demandNodeIDs.Contains(demandNodeID);
        }
    }
}
