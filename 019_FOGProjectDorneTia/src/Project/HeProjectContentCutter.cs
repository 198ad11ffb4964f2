/*
 * Copies a selected part of a source project into a target structure. The network copy handles
 * every selected group except the catchment and runoff layers. The catchment copy handles those
 * layers, optionally after widening the selection with areas that the connection table links to
 * selected connection points. It then copies only the connection rows whose catchment and
 * connection point are both selected. Failures in the network copy are wrapped with a resource
 * message.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using global::FOG.Common;
using global::FOG.Common.ArcGisSystem;
using global::FOG.Common.Utilities;
using global::FOG.Interfaces;
using global::FOG.Project.DataTransfer;
using global::FOG.Project.Objects;
using FOG.Project;

namespace FOG.Project.DorneTia.Project
{
    public class HeProjectContentCutter : CalveNiaContentCutter
    {
        protected override void CopyNetworkData(IFOGObjectNameSelection objNameSelection)
        {
            try
            {
                // Except removes the catchment and runoff layer groups, which CopyCatchments
                // handles, and also drops duplicate group names.
                var groupNames = objNameSelection.GroupNames
                    .Except(SourceStructure.Catchment.FOGCatchmentElementNames)
                    .Except(SourceStructure.RunoffDataset.LayerNames);
                foreach (string groupName in groupNames)
                {
                    CopyTable(TargetStructure, objNameSelection.GetAllFromGroup(groupName));
                }
            }
            catch (Exception ex)
            {
                // Any failure during the network copy is rethrown with a resource message, keeping
                // the original as the inner exception.
                throw new Exception(Common.Properties.Resources.CUT_PROJECT_NETWORK_COPYING_ERROR, ex);
            }
        }

        protected override void CopyCatchments(IFOGObjectNameSelection objNameSelection, bool includeAreas)
        {
            var catchmentElemNames = SourceStructure.RunoffDataset.LayerNames
                .Concat(SourceStructure.Catchment.FOGCatchmentElementNames)
                .ToArray();
            // The area expansion must come before the copy loop so that the added catchment names
            // are copied as well.
            if (includeAreas)
            {
                AddConnectedAreasToSelection(objNameSelection);
            }
            foreach (string layerName in catchmentElemNames)
            {
                CopyTable(TargetStructure, objNameSelection.GetAllFromGroup(layerName));
            }
            // Connection rows are copied after the catchment layers, once the selection holds
            // every area they may refer to.
            CopyConnectionTableRows(objNameSelection);
        }

        private void AddConnectedAreasToSelection(IFOGObjectNameSelection objNameSelection)
        {
            var connectionPointNames = objNameSelection
                .GetAllFromGroup(StructureConstants.ConnectionPoints.ELEMENT_NAME);
            // Without selected connection points no connection row can match, so the selection
            // stays unchanged.
            if (connectionPointNames == null || connectionPointNames.Count == 0)
            {
                return;
            }
            var conTable = SourceStructure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // Only connection rows whose catchment ID, connection-point ID and area dataset name
            // are all non-null are read.
            var queryWhere = FogQueryConstructor.And(
                FogQueryConstructor.FieldIsNotNull(conTable, StructureConstants.ConnectionTable.CATCHMENT_ID),
                FogQueryConstructor.FieldIsNotNull(conTable, StructureConstants.ConnectionTable.CONNECTION_POINT_ID),
                FogQueryConstructor.FieldIsNotNull(conTable, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME));
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, queryWhere);
            using (var searchCursor = FOGCursor.MakeSearchCursor(conTable.ESRITable, queryFilter, true))
            {
                foreach (IRow conRow in searchCursor.Rows)
                {
                    var conPointId = conTable.GetRowValue<string>(conRow, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
                    // A row counts when its connection point is selected and its area dataset name
                    // resolves to an element with an object group. Its catchment is then added to
                    // that group unless it is already selected. Example: if point P1 is selected
                    // and a row links P1 to catchment C7 in a known dataset, C7 is added.
                    var conPointName = connectionPointNames.Get(conPointId);
                    if (conPointName == null)
                    {
                        continue;
                    }

                    var datasetName = conTable.GetRowValue<string>(conRow, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME);
                    var dataLayerElem = SourceStructure.GetElementByDatabaseName(datasetName);
                    if (dataLayerElem == null)
                    {
                        continue;
                    }
                    var objGroup = dataLayerElem.FogObjectGroup;
                    if (objGroup == null)
                    {
                        continue;
                    }

                    var catId = conTable.GetRowValue<string>(conRow, StructureConstants.ConnectionTable.CATCHMENT_ID);
                    var fogObjName = objNameSelection.Get(catId, objGroup.GroupName);
                    if (fogObjName != null)
                    {
                        continue;
                    }
                    objNameSelection.Add(objGroup.CreateObjectName(catId, -1));
                }
                // After the scan, CompleteNames runs on each catchment-layer name list so that it
                // also covers the names added above.
                var catchmentElemNames = SourceStructure.RunoffDataset.LayerNames
                    .Concat(SourceStructure.Catchment.FOGCatchmentElementNames)
                    .ToArray();
                foreach (string catchmentElemName in catchmentElemNames)
                {
                    var namesList = objNameSelection.GetAllFromGroup(catchmentElemName);
                    if (namesList != null)
                    {
                        namesList.CompleteNames(true, false);
                    }
                }
            }
        }

        private void CopyConnectionTableRows(IFOGObjectNameSelection objNameSelection)
        {
            var conTable = SourceStructure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            var targetConTable = TargetStructure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // Same filter as the area expansion, so both steps consider the same connection rows.
            var queryWhere = FogQueryConstructor.And(
                FogQueryConstructor.FieldIsNotNull(conTable, StructureConstants.ConnectionTable.CATCHMENT_ID),
                FogQueryConstructor.FieldIsNotNull(conTable, StructureConstants.ConnectionTable.CONNECTION_POINT_ID),
                FogQueryConstructor.FieldIsNotNull(conTable, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME));
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, queryWhere);

            var rowCopier = new RowValueCopier();
            // The field mapping between the source and target connection tables is built once by
            // name and reused for every row.
            rowCopier.InitializeMappingByName((ITable)conTable.ESRIFeatureClass, (ITable)targetConTable.ESRIFeatureClass);

            using (var searchCursor = FOGCursor.MakeSearchCursor(conTable.ESRIFeatureClass, queryFilter, true))
            {
                using (var insertCursor = FOGCursor.MakeInsertCursor(targetConTable.ESRIFeatureClass, true))
                {
                    foreach (IFeature conRow in searchCursor.Features)
                    {
                        var datasetName = conTable.GetRowValue<string>(conRow, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME);
                        var dataLayerElem = SourceStructure.GetElementByDatabaseName(datasetName);
                        if (dataLayerElem == null)
                        {
                            continue;
                        }
                        var conPointId = conTable.GetRowValue<string>(conRow, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
                        var catId = conTable.GetRowValue<string>(conRow, StructureConstants.ConnectionTable.CATCHMENT_ID);
                        // A row is copied only when its catchment, looked up under the dataset
                        // element's internal name, and its connection point are both in the
                        // selection.
                        var dataLayerName = objNameSelection.Get(catId, dataLayerElem.InternalName);
                        var conPointName = objNameSelection.Get(conPointId, StructureConstants.ConnectionPoints.ELEMENT_NAME);
                        if (dataLayerName == null || conPointName == null)
                        {
                            continue;
                        }
                        // Each copy gets a new feature buffer from the target class, which is
                        // filled through the name mapping and inserted via the shared insert
                        // cursor.
                        var targetRow = GdbUtils.CreateFeatureBuffer(targetConTable.ESRIFeatureClass);
                        rowCopier.CopyValues(conRow, targetRow);
                        insertCursor.InsertRow(targetRow);
                    }
                }
            }
            // The query filter is released after both cursors are disposed.
            CommonUtils.ReleaseComObject(queryFilter);
        }
    }
}
