using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Utilities;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// A demand zone contains demands from nodes (demand nodes).
    /// This class calculates total demands for a demand zone.
    /// </summary>
    class EpanetDemandZoneCalculator
    {
        /// <summary>
        /// Gets or sets the active structure instance.
        /// </summary>
        /// <value>The active structure instance.</value>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Gets or sets the workspace of the demand manager.
        /// </summary>
        /// <value>The workspace of the demand manager.</value>
        public EpanetDemandWorkspace DemandWorkspace { get; set; }

        /// <summary>
        /// Caches the demand type to group cross reference.
        /// </summary>
        /// <remarks>demand type -> demand group</remarks>
        private IDictionary<string, EpanetDemandGroup> m_demandTypes;

        /// <summary>
        /// Caches the demand type to demand value cross reference.
        /// </summary>
        private Dictionary<string, double> m_demands;

        /// <summary>
        /// Calculates the total of all demands for the demand zone.
        /// </summary>
        /// <param name="catchmentId">The id of a demand zone.</param>
        public void CalculateCatchment(string catchmentId)
        {
            // nothing to do
            if (catchmentId == null) { return; }

            // query all demands for demand zone catchmentId and store them in m_demands
            m_demandTypes = DemandWorkspace.GetDemandTypes();
            // Rebuilds m_demands for this zone only; every later step reads m_demands, so this
            // call must run before the zone table and catchment updates.
            CollectNodeDemandsForDemandZone(catchmentId);

            // update demand zone table
            DeleteInvalidZoneTableEntries(catchmentId);
            // Deletion runs first so rows for demand types no longer present in the zone are gone
            // before the remaining rows are rewritten.
            List<string> addedDemandTypes = UpdateExistingDemandTypesInZoneTable(catchmentId);
            if (addedDemandTypes.Count > 0)
            {
                // Only demand types with no existing zone table row for this zone are inserted, so
                // each type gets at most one new row per run.
                InsertNewDemandTypesInZoneTable(catchmentId, addedDemandTypes);
            }

            // update demand catchment attributes
            IFogElement catchmentElement = this.Structure[StructureConstants.Catchments.ELEMENT_NAME];

            // query root catchment with same id
            IFeatureClass catchmentTable = catchmentElement.ESRIFeatureClass;
            // Single quotes in the id are doubled so the id stays a single SQL string literal,
            // e.g. O'Hara becomes 'O''Hara'.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0}='{1}'", catchmentElement.Fields.FindESRIName(StructureConstants.Catchments.CATCHMENT_ID), catchmentId.Replace("'", "''")));

            // update rows in demand zone table
            using (FOGCursor cursorCatchments = FOGCursor.MakeUpdateCursor(catchmentTable, filter))
            {
                foreach (IFeature currentCatchmentRow in cursorCatchments.Features)
                {
                    // The sums restart for each catchment row; normally the filter matches one
                    // row, but several rows with the same id each get the same totals.
                    double sumAllocatedDemand = 0, sumUserDemand = 0, sumDistributedDemand = 0;

                    // sum allocated and user demands and distributed demands
                    foreach (KeyValuePair<string, double> currentDemand in m_demands)
                    {
                        // Every key in m_demands is also a key in m_demandTypes, because
                        // CollectNodeDemandsForDemandZone only adds types found there, so this
                        // lookup cannot miss.
                        EpanetDemandGroup currentDemandType = m_demandTypes[currentDemand.Key];
                        // Negative totals count as zero here, so a type whose demands sum to -5
                        // adds nothing to the zone sums.
                        double adjustedDemand = currentDemand.Value > 0 ? currentDemand.Value : 0;

                        // Groups other than the three handled here are left out of every sum.
                        switch (currentDemandType)
                        {
                            case EpanetDemandGroup.Allocated:
                                {
                                    sumAllocatedDemand += adjustedDemand;
                                    break;
                                }
                            case EpanetDemandGroup.User:
                                {
                                    sumUserDemand += adjustedDemand;
                                    break;
                                }
                            case EpanetDemandGroup.Distributed:
                                {
                                    sumDistributedDemand += adjustedDemand;
                                    break;
                                }
                        }
                    }

                    // write demand values
                   
                    catchmentElement.SetRowValue(currentCatchmentRow, EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND, sumAllocatedDemand + sumUserDemand);
                    catchmentElement.SetRowValue(currentCatchmentRow, EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND, sumDistributedDemand);

                    // calculate total demand
                    if (catchmentElement.GetNullableRowValue<bool>(currentCatchmentRow, EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND) ?? false)
                    {
                        // A missing coefficient counts as 0, so the total demand becomes 0 rather
                        // than the raw sum. Example: sums 10 + 5 + 5 with coefficient 1.2 give 24.
                        double demandZoneCoefficient = catchmentElement.GetNullableRowValue<double>(currentCatchmentRow, EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF) ?? 0.0;
                        catchmentElement.SetRowValue(currentCatchmentRow, EpanetStructureConstants.Catchments.TOTAL_DEMAND,
                                                  (sumAllocatedDemand + sumUserDemand + sumDistributedDemand) * demandZoneCoefficient);
                    }

                    // complete updates - write to database
                    cursorCatchments.UpdateCurrent();
                }
            }
        }

        /// <summary>
        /// Inserts the new demand types for a demand zone in zone table.
        /// </summary>
        /// <param name="catchmentId">Demand zone id</param>
        /// <param name="addedDemandTypes">Demand types to insert</param>
        private void InsertNewDemandTypesInZoneTable(string catchmentId, List<string> addedDemandTypes)
        {
            IFogElement demandZoneTableElement = this.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
            ITable demandZoneTable = demandZoneTableElement.ESRITable;

            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0}='{1}'", demandZoneTableElement.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), catchmentId.Replace("'", "''")));

            // Only new rows are inserted, so the filter built above is not applied to this cursor.
            using (FOGCursor cursorDemandZoneTable = FOGCursor.MakeInsertCursor(demandZoneTable, true))
            {
                // One buffer is reused for every inserted type, so fields that are not rewritten
                // keep the value from the previous row.
                IRowBuffer rowBufferDemandZoneTable = GdbUtils.CreateRowBuffer(demandZoneTable);
                foreach (string demandType in addedDemandTypes)
                {
                    GdbUtils.SetRowValue(rowBufferDemandZoneTable, demandZoneTableElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), catchmentId);
                    GdbUtils.SetRowValue(rowBufferDemandZoneTable, demandZoneTableElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE), demandType);

                    // Only allocated and user types get a coefficient and demand values; other
                    // types are inserted with just the zone id and type.
                    if (m_demandTypes[demandType] == EpanetDemandGroup.Allocated ||
                        m_demandTypes[demandType] == EpanetDemandGroup.User)
                    {
                        // allocated / user demand
                        demandZoneTableElement.SetRowValue(rowBufferDemandZoneTable, EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF, 1.0);
                        // The coefficient must be set before this call, because the adjusted
                        // demand is read back from the same buffer.
                        UpdateDemandValues(demandZoneTableElement, rowBufferDemandZoneTable, demandType);
                        demandZoneTableElement.SetRowValue(rowBufferDemandZoneTable, EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_METHOD, null);
                    }

                    cursorDemandZoneTable.InsertRow(rowBufferDemandZoneTable);
                }
            }
        }

        /// <summary>
        /// Updates the demand values in existing rows of the zone table.
        /// </summary>
        /// <param name="catchmentId">Demand zone id</param>
        private List<string> UpdateExistingDemandTypesInZoneTable(string catchmentId)
        {
            IFogElement demandZoneTableElement = this.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
            ITable demandZoneTable = demandZoneTableElement.ESRITable;

            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0}='{1}'", demandZoneTableElement.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), catchmentId.Replace("'", "''")));

            // The list starts with every demand type in the zone, and each type found in the table
            // is removed; what remains has no row yet.
            List<string> addedDemandTypes = new List<string>(m_demands.Keys);
            List<string> processedDemandTypes = new List<string>(m_demands.Count);

            // update rows in demand zone table
            using (FOGCursor cursorDemandZoneTable = FOGCursor.MakeUpdateCursor(demandZoneTable, filter))
            {
                foreach (IRow rowDemandZoneTable in cursorDemandZoneTable.Rows)
                {
                    string demandType = demandZoneTableElement.GetRowValue<string>(rowDemandZoneTable, EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);

                    // Rows whose type is null or has no demand in this zone are left unchanged;
                    // rows that were deleted earlier do not appear here.
                    if (IsNotUsedInZone(demandType)) { continue; }

                    double demandValue = m_demands[demandType];
                    // When a type has duplicate rows, only the first one is updated and later ones
                    // keep their old values.
                    if (!processedDemandTypes.Contains(demandType))
                    {
                        // move demand type to processed list 
                        processedDemandTypes.Add(demandType);

                        // remove demand type from \'added\' collection
                        addedDemandTypes.Remove(demandType);

                        // update demand values
                        UpdateDemandValues(demandZoneTableElement, rowDemandZoneTable, demandType);
                        cursorDemandZoneTable.UpdateCurrent();
                    }
                }
            }

            // return added demand types, may be empty
            return addedDemandTypes;
        }

        /// <summary>
        /// Updates the demand values.
        /// </summary>
        /// <param name="demandZoneTableElement">The demand zone table.</param>
        /// <param name="demandZoneTableRowBuffer">The demand zone table row buffer.</param>
        /// <param name="demandType">Type of the demand.</param>
        private void UpdateDemandValues(IFogElement demandZoneTableElement, IRowBuffer demandZoneTableRowBuffer, string demandType)
        {
            // write demand
            demandZoneTableElement.SetRowValue(demandZoneTableRowBuffer, EpanetStructureConstants.DemandZoneTable.DEMAND, m_demands[demandType]);

            // write ajusted demand
            double demandCoefficient = demandZoneTableElement.GetNullableRowValue<double>(demandZoneTableRowBuffer, EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF) ?? 0.0;
            // The coefficient is read from the row, so user edits to it are kept; a null
            // coefficient gives an adjusted demand of 0.
            double ajustedDemand = m_demands[demandType] * demandCoefficient;
            demandZoneTableElement.SetRowValue(demandZoneTableRowBuffer, EpanetStructureConstants.DemandZoneTable.AJUSTED_DEMAND, ajustedDemand);
        }

        /// <summary>
        /// Deletes rows in zone table which are invalid by now, e.g. the demand type 
        /// was deleted from the model.
        /// </summary>
        /// <param name="catchmentId">Demand zone</param>
        private void DeleteInvalidZoneTableEntries(string catchmentId)
        {
            IFogElement demandZoneTableElement = this.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];

            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0}='{1}'", demandZoneTableElement.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), catchmentId.Replace("'", "''")));

            // update rows in demand zone table
            using (FOGCursor cursorDemandZoneTable = FOGCursor.MakeUpdateCursor(demandZoneTableElement.ESRITable, filter))
            {
                foreach (IRow rowDemandZoneTable in cursorDemandZoneTable.Rows)
                {
                    // read demand type
                    string demandType = demandZoneTableElement.GetRowValue<string>(rowDemandZoneTable, EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE);

                    // do not delete distributed demand types
                    if (IsNotUsedInZone(demandType) && IsNotDistributedOrInvalidType(demandType))
                    {
                        // Distributed types stay even without node demand, because their values do
                        // not come from demand nodes.
                        cursorDemandZoneTable.DeleteCurrent();
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified demand type is not distributed or in the list of demand types.
        /// </summary>
        /// <param name="demandType">Type of the demand.</param>
        /// <returns>
        ///   <c>true</c> if the specified demand type is not distributed or in the list of demand types; otherwise, <c>false</c>.
        /// </returns>
        private bool IsNotDistributedOrInvalidType(string demandType)
        {
            // Types unknown to the workspace count as invalid, so their rows are deleted.
            return demandType == null || !m_demandTypes.ContainsKey(demandType) ||
                m_demandTypes[demandType] != EpanetDemandGroup.Distributed;
        }

        private bool IsNotUsedInZone(string demandType)
        {
            // A null type is treated as unused, so the key lookups that follow never get null.
            return demandType == null || !m_demands.ContainsKey(demandType);
        }

        /// <summary>
        /// Evaluates the demand node table and creates an in-memory collection with sums of demands
        /// grouped by demand type.
        /// </summary>
        /// <param name="catchmentId">Catchment Id of the Demand Zone</param>
        private void CollectNodeDemandsForDemandZone(string catchmentId)
        {
            IFogElement demandNodeElement = this.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            ITable demandNodeTable = demandNodeElement.ESRITable;

            // query all demand rows with catchmentId = catchmentId
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0}='{1}' AND {2} IS NOT NULL", demandNodeElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID), catchmentId.Replace("'", "''"),
                demandNodeElement.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE)));

            // create temporary collection for demands
            m_demands = new Dictionary<string, double>();

            // evaluate demand table
            using (FOGCursor cursorDemandNodeTable = FOGCursor.MakeSearchCursor(demandNodeTable, filter, true))
            {
                foreach (IRow demandNodeRow in cursorDemandNodeTable.Rows)
                {
                    // read values from demand node table
                    double? demandValue = demandNodeElement.GetNullableRowValue<double>(demandNodeRow, EpanetStructureConstants.DemandNodeTable.DEMAND);
                    // The filter only returns rows where the demand type is not null.
                    string demandType = demandNodeElement.GetRowValue<string>(demandNodeRow, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);

                    // Types the workspace does not know about are skipped entirely.
                    if (m_demandTypes.ContainsKey(demandType))
                    {
                        if (!m_demands.ContainsKey(demandType))
                        {
                            // insert new demand type in temporary collection
                            m_demands.Add(demandType, 0.0);
                        }

                        // update demand value
                        if (demandValue != null)
                        {
                            // A positive value replaces a negative running total rather than
                            // adding to it, and once the total is positive, negative values are
                            // ignored. Example: -2, -3, +4, -1 gives -5, then 4, then stays 4.
                            if (demandValue > 0.0 && m_demands[demandType] < 0)
                            {
                                // positive demand values will be stayed
                                m_demands[demandType] = demandValue.Value;
                            }
                            else if (demandValue < 0.0 && m_demands[demandType] <= 0)
                            {
                                // negative demand values are sumed up
                                m_demands[demandType] += demandValue.Value;
                            }
                            else if (demandValue > 0.0 && m_demands[demandType] >= 0)
                            {
                                // positive demand values are sumed up
                                m_demands[demandType] += demandValue.Value;
                            }
                        }
                    }
                }
            }
        }
    }
}
