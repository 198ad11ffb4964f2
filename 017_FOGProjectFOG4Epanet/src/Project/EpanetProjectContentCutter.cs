/*
 * Extends the content cutter so that copying catchments into a target project also copies the
 * demand types table, the demand zone rows and the demand node features. Demand zones are filtered
 * by the catchment selection, and demand nodes are filtered by both the connection point selection
 * and the catchment selection. The "MainD" ID passes the zone filter even when it is not selected,
 * and IsMemberOfSelection treats it the same way for catchments, which keeps the two rules
 * consistent. A failure in either copy step is rethrown with the catchment copy error message,
 * with the cause kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.Project
{
    internal class EpanetProjectContentCutter : CalveNiaContentCutter
    {
        protected override void CopyCatchments(IFOGObjectNameSelection objNameSelection, bool includeAreas)
        {
            // The demand types table is copied as a whole, with no selection filter.
            CopyTablesIntoStructure(new List<string>
                                {
                                    EpanetStructureConstants.DemandTypes.ELEMENT_NAME
                                }, TargetStructure);
            CopyTable(TargetStructure, objNameSelection.GetAllFromGroup(StructureConstants.Catchments.ELEMENT_NAME));

            // A null catchment selection means that only "MainD" zones and the nodes in them pass
            // the filters below.
            var catchmentObjectNames = objNameSelection.GetAllFromGroup(StructureConstants.Catchments.ELEMENT_NAME);
            var connectionPointObjectNames = objNameSelection.GetAllFromGroup(StructureConstants.ConnectionPoints.ELEMENT_NAME);
            try
            {
                IFogElement demandZoneElement = SourceStructure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME],
                    targetDemandZoneElement = TargetProject.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];

                IFogField demandZoneIdField = demandZoneElement.Fields[EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID];
                // Rows with a null demand zone ID are excluded, so every row that reaches the
                // string cast has a value.
                var gdbQueryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL", demandZoneIdField.ESRIName));
                var copier = new RowValueCopier();
                // The name-based field mapping is built once and reused for every copied row.
                copier.InitializeMappingByName(demandZoneElement.ESRITable, targetDemandZoneElement.ESRITable);
                using (FOGCursor searchCursor = FOGCursor.MakeSearchCursor(demandZoneElement.ESRITable, gdbQueryFilter))
                using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(targetDemandZoneElement.ESRITable))
                {
                    foreach (IRow row in searchCursor.Rows)
                    {
                        string demandZoneId = (string) row.Value[demandZoneIdField.ESRIIndex];
                        // For example, zone "Z1" is copied only if the catchment selection
                        // contains "Z1", while "MainD" is copied even if it is not selected.
                        if (demandZoneId != "MainD" && (catchmentObjectNames == null || catchmentObjectNames.Get(demandZoneId) == null))
                        {
                            continue;
                        }
                        IRowBuffer buffer = GdbUtils.CreateRowBuffer(targetDemandZoneElement.ESRITable);
                        copier.CopyValues(row, buffer);
                        insertCursor.InsertRow(buffer);
                    }
                }
                // The filter is released once both cursors have been disposed.
                CommonUtils.ReleaseComObject(gdbQueryFilter);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, so the cause is not lost
                // behind the generic message.
                throw new Exception(Resources.ERROR_WHILE_COPYING_CATCHMENTS, ex);
            }

            try
            {
                // The whole demand node step is skipped when no connection points are selected.
                if (connectionPointObjectNames != null)
                {
                    IFogElement demandNodeElem = SourceStructure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME],
                        targetDemandNodeElement = TargetProject.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
                    IFogField demandZoneIdField = demandNodeElem.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID],
                        demandNodeIdField = demandNodeElem.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];
                    // Both the zone ID and the node ID must be non-null, because both are looked
                    // up in the selections below.
                    var gdbQueryFilter = GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.And(
                        FogQueryConstructor.FieldIsNotNull(demandZoneIdField.ESRIName),
                        FogQueryConstructor.FieldIsNotNull(demandNodeIdField.ESRIName)
                        ));
                    var copier = new RowValueCopier();
                    copier.InitializeMappingByName(demandNodeElem.ESRITable, targetDemandNodeElement.ESRITable);
                    // These are feature-class cursors because demand nodes are copied as features,
                    // not as plain rows.
                    using (FOGCursor searchCursor = FOGCursor.MakeSearchCursor(demandNodeElem.ESRIFeatureClass, gdbQueryFilter))
                    using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(targetDemandNodeElement.ESRIFeatureClass))
                    {
                        foreach (IFeature row in searchCursor.Features)
                        {
                            var descriptionZoneId = demandNodeElem.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);
                            var demandNodeId = demandNodeElem.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID);
                            // A node must be a selected connection point, and its zone must pass
                            // the same rule as the zone copy. For example, node "N1" in zone "Z2"
                            // is skipped unless "N1" is selected and "Z2" is either selected or
                            // "MainD".
                            if (connectionPointObjectNames.Get(demandNodeId) == null)
                            {
                                continue;
                            }
                            if (descriptionZoneId != "MainD" && (catchmentObjectNames == null || catchmentObjectNames.Get(descriptionZoneId) == null))
                            {
                                continue;
                            }
                            IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(targetDemandNodeElement.ESRIFeatureClass);
                            copier.CopyValues(row, buffer);
                            insertCursor.InsertFeature(buffer);
                            // Each buffer is released right after its insert, because a new buffer
                            // is created for every feature.
                            CommonUtils.ReleaseComObject(buffer);

                        }
                    }
                    CommonUtils.ReleaseComObject(gdbQueryFilter);
                    // The extent is recomputed after the inserts so that it covers the newly
                    // copied features.
                    targetDemandNodeElement.ESRIFeatureClass.UpdateFeatureClassExtent();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Resources.ERROR_WHILE_COPYING_CATCHMENTS, ex);
            }
        }

        protected override bool IsMemberOfSelection(string groupName, string id, IFOGObjectName objectName)
        {
            // Only a catchment with the ID "MainD" is changed from not-member to member, and every
            // other group and ID keeps the base result.
            var isMember = base.IsMemberOfSelection(groupName, id, objectName);

            if (groupName == StructureConstants.Catchments.ELEMENT_NAME && !isMember && id == "MainD")
            {
                return true;
            }

            return isMember;
        }
    }
}
