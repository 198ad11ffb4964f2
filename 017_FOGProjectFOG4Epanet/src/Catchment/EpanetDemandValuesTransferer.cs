/*
 * Copies demand values from consumer features onto the rows of the demand node table, then
 * recalculates the demand zones those rows belong to. TransferDemandValues drives one run. It
 * stores the parameters in a field that the private helpers read and, in selection mode, gathers
 * the IDs of the selected connection points. It then builds a cache of consumer demands keyed by
 * type and consumer ID, writes matching demands into demand node rows through an update cursor,
 * and lists consumers whose rows failed the transfer filter. Structure must be set before any
 * call, because every step resolves its elements through it.
 */
namespace FOG.Project.FOG4Epanet.Catchment
{
    using System;
    using System.Collections.Generic;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Common.Controls;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.Properties;

    /// <summary>
    /// Keeps per-run state in m_parameters, which each TransferDemandValues call overwrites;
    /// InvalidlyAssignedConsumers holds only the result of the latest run.
    /// </summary>
    internal sealed class EpanetDemandValuesTransferer
    {
        public IFogStructure Structure { get; set; }
        public IList<string> InvalidlyAssignedConsumers { get; private set; }

        /// <summary>
        /// Pairs of consumer element name and the demand type value stored for that element's
        /// consumers; CollectConsumerDemands visits them in order.
        /// </summary>
        private static readonly KeyValuePair<string, string>[] CONSUMER_ELEMENT_AND_TYPE_NAMES = EpanetConsumerTypesDescription.CONSUMER_ELEMENT_AND_TYPE_NAMES;
        /// <summary>
        /// Only demand node rows whose DEMAND_TYPE is one of these three values receive demands,
        /// and the same list builds the IN clause that finds invalid assignments. The constants are
        /// compile-time values, so using them above their declaration is fine.
        /// </summary>
        private static readonly string[] ALLOWED_DEMAND_TYPES = new string[] { POPULATION_DEMAND_TYPE_ID, INDUSTRY_DEMAND_TYPE_ID, METER_DEMAND_TYPE_ID };
        private const string POPULATION_DEMAND_TYPE_ID = "Population";
        private const string INDUSTRY_DEMAND_TYPE_ID = "Industry";
        private const string METER_DEMAND_TYPE_ID = "Meter";

        /// <summary>
        /// Set at the start of TransferDemandValues and read by the helpers; it is null until the
        /// first run.
        /// </summary>
        private TransferDemandsToDemandNodesParameters m_parameters;

        public void TransferDemandValues(TransferDemandsToDemandNodesParameters parameters)
        {
            m_parameters = parameters;
            // The set is built only when the selection flag is on; null otherwise makes the
            // helpers treat all demand nodes alike.
            HashSet<string> selectedDemandNodeIDs = parameters.SelectedDemandNodesOnly ? CollectSelectedDemandNodeIds() : null;
            DemandValuesCollection consumerDemands = CollectConsumerDemands();
            // Returns every zone ID met by the update cursor, including zones of rows that the
            // selection left unchanged.
            HashSet<string> peopcessedZones = TransferCollectedDemandValuesToNodes(selectedDemandNodeIDs, consumerDemands);
            // Its query filters on consumer, node, zone and type fields, none of which the
            // transfer writes, so running it after the transfer does not change its result.
            InvalidlyAssignedConsumers = CollectConsumerIdsCorrespondingToInvalidAssignments(selectedDemandNodeIDs, consumerDemands);
            if (selectedDemandNodeIDs != null)
                selectedDemandNodeIDs.Clear();
            consumerDemands.Clear();
            // Each touched zone is recalculated once, since the zones form a set; the catchment is
            // cast to EpanetCatchmentEngine, and any other catchment type throws
            // InvalidCastException.
            foreach (string demandZonesID in peopcessedZones)
            {
                var eF = (EpanetCatchmentEngine)(object)this.Structure.Catchment;
                eF.CalculateCatchment(demandZonesID);
            }
            var eP = this.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            eP.Refresh(true);
        }

        /// <summary>
        /// The query keeps only rows with a node ID, consumer ID, zone ID and allowed demand type,
        /// and it fetches just the six fields read or written here. Each row looks up the cache by
        /// its own DEMAND_TYPE and CONSUMER_ID. For example, a Population row with consumer C7
        /// takes the demand cached for Population/C7, and TRANSFER_DEMAND becomes true. Rows with
        /// no cache entry keep their old values.
        /// </summary>
        private HashSet<string> TransferCollectedDemandValuesToNodes(HashSet<string> selectedDemandNodeIDs, DemandValuesCollection consumerDemands)
        {
            bool selectedDemandNodesOnly = m_parameters.SelectedDemandNodesOnly;
            HashSet<string> processedZones = new HashSet<string>();
            IFogElement eDemandNode = this.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            IQueryFilter dmdQueryFilter = GdbUtils.CreateQueryFilter(
                    FogQueryConstructor.MakeFieldsList(eDemandNode, true, false,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID,
                        EpanetStructureConstants.DemandNodeTable.CONSUMER_ID,
                        EpanetStructureConstants.DemandNodeTable.DEMAND,
                        EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE),
                    FogQueryConstructor.And(new[] {
                        FogQueryConstructor.FieldIsNotNull(eDemandNode, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID),
                        FogQueryConstructor.FieldIsNotNull(eDemandNode, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID),
                        FogQueryConstructor.FieldIsNotNull(eDemandNode, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID),
                        FogQueryConstructor.IdFieldInList(eDemandNode, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, ALLOWED_DEMAND_TYPES) }));

            // The using block disposes the cursor whether the loop finishes or throws; the query
            // filter is released only after a normal exit.
            using (FOGCursor demandRows = FOGCursor.MakeUpdateCursor(eDemandNode.ESRIFeatureClass, dmdQueryFilter))
                foreach (IRow dmdRow in demandRows.Rows)
                {
                    string dmdNodeID = eDemandNode.GetRowValue<string>(dmdRow, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                    string cnsID = eDemandNode.GetRowValue<string>(dmdRow, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
                    string cnsType = eDemandNode.GetRowValue<string>(dmdRow, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
                    string zoneID = eDemandNode.GetRowValue<string>(dmdRow, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);

                    // In selection mode a row is updated only when its DEMAND_NODE_ID is among the
                    // selected IDs; otherwise every row the query returned is a candidate.
                    if (selectedDemandNodesOnly && selectedDemandNodeIDs != null)
                    {
                        if (selectedDemandNodeIDs.Contains(dmdNodeID))
                        {
                            var demandItem = consumerDemands.GetItem(cnsType, cnsID);
                            if (demandItem != null)
                            {
                                eDemandNode.SetRowValue(dmdRow, EpanetStructureConstants.DemandNodeTable.DEMAND, demandItem.Demand);
                                eDemandNode.SetRowValue(dmdRow, EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND, true);
                            }
                        }
                    }
                    else
                    {
                        var demandItem = consumerDemands.GetItem(cnsType, cnsID);
                        if (demandItem != null)
                        {
                            eDemandNode.SetRowValue(dmdRow, EpanetStructureConstants.DemandNodeTable.DEMAND, demandItem.Demand);
                            eDemandNode.SetRowValue(dmdRow, EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND, true);
                        }
                    }

                    // The zone is recorded whether or not the row got a new demand.
                    if (!processedZones.Contains(zoneID))
                        processedZones.Add(zoneID);
                    // UpdateCurrent runs for every row, including rows left unchanged.
                    demandRows.UpdateCurrent();
                }
            CommonUtils.ReleaseComObject(dmdQueryFilter);
            return processedZones;
        }

        /// <summary>
        /// Builds the demand cache from every consumer element in CONSUMER_ELEMENT_AND_TYPE_NAMES
        /// and tags each consumer with its element's type value.
        /// </summary>
        private DemandValuesCollection CollectConsumerDemands()
        {
            bool selectedConsumersOnly = m_parameters.SelectedConsumersOnly;
            var demandCache = new DemandValuesCollection();
            foreach (KeyValuePair<string, string> cnsElementAndTypeValue in CONSUMER_ELEMENT_AND_TYPE_NAMES)
            {
                var cnsElementName = cnsElementAndTypeValue.Key;
                var cnsTypeValue = cnsElementAndTypeValue.Value;
                IFogElement eConsumer = this.Structure[cnsElementName];
                // Selection mode reads the layer's selection set, so a missing layer stops the run
                // with a validation error naming that layer.
                if (selectedConsumersOnly && eConsumer.ESRIFeatureLayer == null)
                    throw new FogValidationException(
                        String.Format(
                            Resources.SELECTION_IS_CHOSEN_BUT_LAYERS_IS_NOT_FOUND_TEMPLATE,
                            eConsumer.LayerName));
                IFogField idField = eConsumer.Fields.FaceIDField;
                IFogField dmdNodeIdField = eConsumer.Fields[EpanetStructureConstants.Consumer.DEMAND_NODE_ID];
                // Only consumers with a non-empty demand node ID and a non-null face ID are read;
                // their DEMAND may still be null.
                var cnsFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(eConsumer, true, false,
                                                                                    idField.InternalName,
                                                                                    EpanetStructureConstants.Consumer.DEMAND_NODE_ID,
                                                                                    EpanetStructureConstants.Consumer.DEMAND),
                                                           string.Format(
                                                               "({0} IS NOT NULL) AND (CHAR_LENGTH({0})>0) AND ({1} IS NOT NULL)",
                                                               dmdNodeIdField.ESRIName,
                                                               idField.ESRIName));
                // Without a layer the whole feature class is read; the check above means this
                // branch runs only when selection mode is off.
                using (FOGCursor cnsCursor = eConsumer.ESRIFeatureLayer != null
                    ? FOGCursor.MakeSearchCursor(
                        eConsumer.ESRIFeatureLayer,
                        cnsFilter,
                        true,
                        selectedConsumersOnly ? CursorOptions.SelectionSet : CursorOptions.None)
                    : FOGCursor.MakeSearchCursor(eConsumer.ESRIFeatureClass, cnsFilter, true))
                    foreach (IRow consumerRow in cnsCursor.Rows)
                    {
                        string consumerID = (string)GdbUtils.GetRowValue(consumerRow, idField.ESRIIndex);
                        // The first row seen for a type and consumer ID wins, and the demands of
                        // later duplicates are ignored.
                        if (!demandCache.ContainsItem(cnsTypeValue, consumerID))
                        {
                            // A null demand is cached as null rather than dropped, so the consumer
                            // still counts as present in the cache.
                            double? demand = eConsumer.GetNullableRowValue<double>(consumerRow, EpanetStructureConstants.Consumer.DEMAND);
                            demandCache.Add(new DemandValueToTransfer()
                            {
                                ConsumerId = consumerID,
                                TypeId = cnsTypeValue,
                                Demand = demand
                            });
                        }
                    }
                CommonUtils.ReleaseComObject(cnsFilter);
            }
            return demandCache;
        }

        /// <summary>
        /// Collects the face-ID values of the selected connection points, which the other steps
        /// compare against DEMAND_NODE_ID; rows with a null face ID are skipped, and duplicates
        /// collapse in the set.
        /// </summary>
        private HashSet<string> CollectSelectedDemandNodeIds()
        {
            HashSet<string> selectedDemandNodeIDs = new HashSet<string>();
            IFogElement eConPoint = this.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            IFogField subCatchFieldInDemandNode = eConPoint.Fields.FaceIDField;
            var dmdFilter = GdbUtils.CreateQueryFilter(
                                FOGCursor.MakeFieldsList(
                                    eConPoint.Fields.OIDFieldName,
                                    subCatchFieldInDemandNode.ESRIName),
                                string.Format(
                                    "{0} IS NOT NULL",
                                    subCatchFieldInDemandNode.ESRIName));
            using (FOGCursor dmdCursor = FOGCursor.MakeSearchCursor(
                eConPoint.ESRIFeatureLayer,
                dmdFilter,
                true,
                CursorOptions.SelectionSet))
                foreach (IRow demandNodeRow in dmdCursor.Rows)
                {
                    selectedDemandNodeIDs.Add(GdbUtils.GetRowValue(demandNodeRow, subCatchFieldInDemandNode.ESRIIndex) as string);
                }
            CommonUtils.ReleaseComObject(dmdFilter);
            return selectedDemandNodeIDs;
        }

        /// <summary>
        /// Finds demand node rows that name a consumer but lack a node ID or zone ID, or carry a
        /// type outside the allowed list. These are rows that the transfer query excluded. A
        /// consumer ID is reported when the demand cache holds its type and ID, so a consumer is
        /// listed only if it had a demand that its node row could not take. One consumer can appear
        /// more than once.
        /// </summary>
        private List<string> CollectConsumerIdsCorrespondingToInvalidAssignments(
            HashSet<string> selectedDemandNodeIDs,
            DemandValuesCollection consumerDemands)
        {
            List<string> invalidlyAssignedConsumers = new List<string>();
            bool selectedDemandNodes = m_parameters.SelectedDemandNodesOnly;
            IFogElement eDemandNode = this.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            IFogField dmdNodeIdField = eDemandNode.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
            IFogField cnsIdField = eDemandNode.Fields[EpanetStructureConstants.DemandNodeTable.CONSUMER_ID];
            IFogField zoneIdField = eDemandNode.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID];
            IFogField dmdTypeField = eDemandNode.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE];
            string cnsTypesList = FOGCursor.CreateCommaSeparatedList(ALLOWED_DEMAND_TYPES, true);
            string fieldsList = FOGCursor.MakeFieldsList(eDemandNode, true, false,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID,
                        EpanetStructureConstants.DemandNodeTable.CONSUMER_ID,
                        EpanetStructureConstants.DemandNodeTable.DEMAND,
                        EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID,
                        EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
            // Example: a row with CONSUMER_ID set and DEMAND_ZONE_ID null matches even when its
            // node ID and type are valid.
            string criteria = string.Format(
                "({0} IS NOT NULL) AND (({1} IS NULL) OR ({2} IS NULL) OR NOT ({3} IN ({4})))",
                    cnsIdField.ESRIName,
                    dmdNodeIdField.ESRIName,
                    zoneIdField.ESRIName,
                    dmdTypeField.ESRIName,
                    cnsTypesList);
            var dmdFilter = GdbUtils.CreateQueryFilter(fieldsList, criteria);
            using (FOGCursor dmdCursor = FOGCursor.MakeSearchCursor(eDemandNode.ESRIFeatureClass, dmdFilter, true))
                foreach (IRow demandNodeRow in dmdCursor.Rows)
                {
                    string cnsID = eDemandNode.GetRowValue<string>(demandNodeRow, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
                    string cnsType = eDemandNode.GetRowValue<string>(demandNodeRow, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
                    string dmdNodeID = eDemandNode.GetRowValue<string>(demandNodeRow, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                    // When the node ID is null, the else branch applies even in selection mode, so
                    // such rows are checked against the cache alone.
                    if ((dmdNodeID != null) && (selectedDemandNodes) && (selectedDemandNodeIDs != null))
                    {
                        // In selection mode, a row with a node ID counts only if that node is
                        // selected.
                        if (selectedDemandNodeIDs.Contains(dmdNodeID) && consumerDemands.ContainsItem(cnsType, cnsID))
                        {
                            invalidlyAssignedConsumers.Add(cnsID);
                        }
                    }
                    else
                    {
                        if (consumerDemands.ContainsItem(cnsType, cnsID))
                            invalidlyAssignedConsumers.Add(cnsID);
                    }
                }
            CommonUtils.ReleaseComObject(dmdFilter);
            return invalidlyAssignedConsumers;
        }
    }
}
