/*
 * Loads, saves and clears the demand rows kept per demand node in a geodatabase feature class, and
 * keeps the population, industry and meter consumer tables in step with them.
 * LoadDemandNodeTableRows turns the stored rows of one node into EpanetDemandNodeTableRow objects.
 * SaveDemandNodeTableRows works in three passes over the same rows: it deletes flagged rows and
 * unlinks their consumers, then writes changed rows back (pushing pattern changes to the consumer
 * and redrawing the row's line), then inserts rows with a negative OID. ClearDemandNodeTableRows
 * removes every row of a node and unlinks each consumer pointing at it. Every method reads
 * Structure, so it must be set before any call, and every query passes the node ID through
 * EscapeSqlValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment.DemandReference
{
    internal class EpanetDemandNodeTableRowDataset
    {
        #region DemandNodeType Constants
        /// <summary>
        /// Demand type names map a row to its consumer table: Population to Populations, Industry
        /// to Industries, Meter to Meters. They are compared ignoring case, and a row of any other
        /// type gets no consumer handling in SaveDemandNodeTableRows.
        /// </summary>
        private const string POPULATION_DEMAND_TYPE_ID = "Population";
        private const string INDUSTRY_DEMAND_TYPE_ID = "Industry";
        private const string METER_DEMAND_TYPE_ID = "Meter";
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fog structure.
        /// </summary>
        /// <value>The fog structure.</value>
        public IFogStructure Structure { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Loads the demand node table rows.
        /// </summary>
        /// <param name="demandNodeID">The demand node ID.</param>
        /// <returns>IList{EpanetDemandNodeTableRow}.</returns>
        public IList<EpanetDemandNodeTableRow> LoadDemandNodeTableRows(string demandNodeID)
        {
            // The result stays empty when no stored row matches the node ID.
            var rows = new List<EpanetDemandNodeTableRow>();
            var element = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];

            // The where clause has the form field='value', with single quotes doubled by
            // EscapeSqlValue; an ID of A'1 is written as A''1.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", element.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID), EscapeSqlValue(demandNodeID)));
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
            {
                EpanetDemandNodeTableRow tableRow;
                foreach (IFeature row in cursor.Features)
                {
                    // Any exception while reading a row, such as a failed cast of a field value,
                    // drops only that row from the result, and the loop goes on to the next
                    // feature.
                    try
                    {
                        // Demand and DemandCoefficient keep the raw field values.
                        // IsDemandTransferred is true for any nonzero stored value, so the -1 that
                        // SaveDemandNodeTableRows writes reads back as true.
                        tableRow = new EpanetDemandNodeTableRow
                                       {
                                           OID = row.OID,
                                           DemandNodeType = (string)row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE)),
                                           PatternID = (string)row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.PATTERN_ID)),
                                           Demand = row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND)),
                                           DemandCoefficient = row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF)),
                                           DemandZoneID = (string)row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID)),
                                           ConsumerID = (string)row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.CONSUMER_ID)),
                                           IsDemandTransferred = (Convert.ToInt32(row.GetRowValue(element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND))) == 0 ? false : true)
                                       };
                        rows.Add(tableRow);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The filter is released only after the using block has disposed of the cursor that
            // used it.
            filter.ReleaseComObject();

            return rows;
        }

        /// <summary>
        /// Saves the demand node table rows.
        /// </summary>
        /// <param name="demandNodeId">The demand node ID.</param>
        /// <param name="demandRows">The demand rows.</param>
        public void SaveDemandNodeTableRows(string demandNodeId, IList<EpanetDemandNodeTableRow> demandRows)
        {
            // A null list writes nothing. An empty list passes through, but each of the three
            // passes then finds no work.
            if (demandRows == null)
            {
                return;
            }

            var element = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            IFeatureClass featureClass = element.ESRIFeatureClass;

            // The node ID field is used by name in the where clauses of the delete and update
            // passes and by index when new rows are inserted.
            IFogField demandNodeIDasField = element.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID];

            // Field indexes are resolved once here and reused by the update and insert passes.
            int idxDemandType = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
            int idxConsumerID = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
            int idxDemPattID = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.PATTERN_ID);
            int idxDemand = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND);
            int idxDemCoeff = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF);
            int idxDemandZoneID = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);
            int idxDemTransferred = element.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND);

            // Only rows with an OID of zero or more are keyed here, because these are rows already
            // stored. When two rows share an OID, the first one is kept. New rows have a negative
            // OID and are handled by the insert pass further down.
            var oidMap = new Dictionary<int, EpanetDemandNodeTableRow>();

            foreach (EpanetDemandNodeTableRow demNodeTableRow in demandRows.Where(demNodeTableRow => demNodeTableRow != null && demNodeTableRow.OID > -1))
            {
                if (!oidMap.ContainsKey(demNodeTableRow.OID))
                {
                    oidMap.Add(demNodeTableRow.OID, demNodeTableRow);
                }
            }

            // The delete pass runs only when at least one stored row is flagged Deleted.
            if (oidMap.Any(entry => entry.Value.Deleted))
            {
                EpanetDemandNodeTableRow tableRow;
                string demandType;
                string consumerID;
                // Collects, for each demand type, the consumer IDs of deleted rows so those
                // consumers can be unlinked. Both the types and the IDs are compared ignoring
                // case.
                var map = new Dictionary<string, HashSet<string>>(StringComparer.CurrentCultureIgnoreCase);
                // The update cursor covers only this node's rows. A row in oidMap whose OID
                // belongs to another node is never reached here.
                IQueryFilter demandTableFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", demandNodeIDasField.ESRIName, EscapeSqlValue(demandNodeId)));
                using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(featureClass, demandTableFilter))
                {
                    foreach (IFeature feat in cursor.Features)
                    {
                        if (!oidMap.ContainsKey(feat.OID))
                        {
                            continue;
                        }
                        tableRow = oidMap[feat.OID];
                        if (!tableRow.Deleted)
                        {
                            continue;
                        }
                        // Type and consumer are read before DeleteCurrent, since the row is gone
                        // once it is deleted.
                        demandType = (string)feat.GetRowValue(idxDemandType);
                        consumerID = (string)feat.GetRowValue(idxConsumerID);

                        cursor.DeleteCurrent();

                        // A deleted row with no type or no consumer is still removed, but no
                        // consumer is unlinked for it.
                        if (demandType == null || consumerID == null)
                        {
                            continue;
                        }
                        HashSet<string> ids;
                        if (!map.TryGetValue(demandType, out ids))
                        {
                            map[demandType] = ids = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                        }
                        ids.Add(consumerID);
                    }
                }
                demandTableFilter.ReleaseComObject();
                string tableName;
                // Each demand type leads to one consumer table. Types outside the three known ones
                // are skipped, and so are empty ID sets.
                foreach (var entry in map)
                {
                    if (string.Equals(entry.Key, POPULATION_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Populations.ELEMENT_NAME;
                    }
                    else if (string.Equals(entry.Key, INDUSTRY_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Industries.ELEMENT_NAME;
                    }
                    else if (string.Equals(entry.Key, METER_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Meters.ELEMENT_NAME;
                    }
                    else
                    {
                        continue;
                    }
                    var ids = entry.Value;
                    if (ids.Count == 0)
                    {
                        continue;
                    }

                    IFogElement consumerElement = Structure[tableName];

                    IFogField idField = consumerElement.Fields.IDField;
                    IFogField allocMethField = consumerElement.Fields["AllocationMethod"];
                    IFogField demandNodeFld = consumerElement.Fields["DemandNodeID"];
                    IFogField pipeIDFld = consumerElement.Fields["PipeID"];

                    // The whole consumer table is scanned for non-null IDs, and each row is
                    // matched in memory against the case-insensitive ID set.
                    IQueryFilter consumerTableFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IS NOT NULL", idField.ESRIName));
                    using (FOGCursor consumerCursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, consumerTableFilter))
                    {
                        foreach (IRow row in consumerCursor.Rows)
                        {
                            if (!ids.Contains((string)row.GetRowValue(idField.ESRIIndex)))
                            {
                                continue;
                            }
                            // Setting AllocationMethod, DemandNodeID and PipeID to null detaches
                            // the consumer from its demand node. This happens whatever node the
                            // consumer was linked to.
                            row.SetRowValue(allocMethField.ESRIIndex, null);
                            row.SetRowValue(demandNodeFld.ESRIIndex, null);
                            row.SetRowValue(pipeIDFld.ESRIIndex, null);
                            consumerCursor.UpdateCurrent();
                        }
                    }
                    consumerTableFilter.ReleaseComObject();
                }
                map.Clear();

                // Deleted rows are taken out of the caller's list, so the insert pass below and
                // the caller no longer see them. This also drops new rows that were flagged
                // Deleted.
                var removeDemandNodeTableRows = demandRows as List<EpanetDemandNodeTableRow>;
                if (removeDemandNodeTableRows != null)
                {
                    removeDemandNodeTableRows.RemoveAll(demNodeTableRow => demNodeTableRow.Deleted);
                }
                else
                {
                    // For a list that is not a List, rows are removed in place, and i-- checks
                    // again the index that the next item has shifted into. A read-only list keeps
                    // its deleted rows.
                    if (!demandRows.IsReadOnly)
                    {
                        for (int i = 0; i < demandRows.Count; i++)
                        {
                            if (demandRows[i].Deleted)
                            {
                                demandRows.RemoveAt(i--);
                            }
                        }
                    }
                }
            }

            // The update pass runs only when some stored row is not deleted, is Changed and is
            // IsUsed.
            if (oidMap.Values.Any(demNodeTableRow => !demNodeTableRow.Deleted && demNodeTableRow.Changed && demNodeTableRow.IsUsed))
            {
                IQueryFilter demNodeTablefilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", demandNodeIDasField.ESRIName, EscapeSqlValue(demandNodeId)));
                using (FOGCursor demNodeTableCursor = FOGCursor.MakeUpdateCursor(featureClass, demNodeTablefilter))
                {
                    EpanetDemandNodeTableRow tableRow = null;

                    foreach (IFeature feature in demNodeTableCursor.Features)
                    {
                        // Features that are not in oidMap, or that fail the same three tests, are
                        // left as they are.
                        if (oidMap.TryGetValue(feature.OID, out tableRow))
                        {
                            if (tableRow.Deleted || !tableRow.Changed || !tableRow.IsUsed)
                            {
                                continue;
                            }


                            // The stored pattern is read before it is overwritten, so a pattern
                            // change can be detected after the new values are set.
                            string existingConsumerPattern = (string)feature.GetRowValue(idxDemPattID);

                            feature.SetRowValue(idxDemandType, tableRow.DemandNodeType);
                            feature.SetRowValue(idxDemPattID, tableRow.PatternID);
                            feature.SetRowValue(idxDemand, tableRow.Demand);
                            feature.SetRowValue(idxDemCoeff, tableRow.DemandCoefficient);
                            feature.SetRowValue(idxDemandZoneID, tableRow.DemandZoneID);
                            feature.SetRowValue(idxConsumerID, tableRow.ConsumerID);

                            // The pattern is pushed to the consumer only when the row has a
                            // consumer and its pattern differs by ordinal comparison from the
                            // stored one. For example, a stored P1 and a new P2 set the consumer's
                            // PatternID to P2.
                            if (!string.IsNullOrEmpty(tableRow.ConsumerID) && tableRow.PatternID != existingConsumerPattern)
                            {
                                // Any failure while pushing the pattern is swallowed. The demand
                                // row itself is still written at UpdateCurrent below.
                                try
                                {
                                    string consumerTypeTableName = null;
                                    if (string.Equals(tableRow.DemandNodeType, POPULATION_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                                    {
                                        consumerTypeTableName = EpanetStructureConstants.Populations.ELEMENT_NAME;
                                    }
                                    else if (string.Equals(tableRow.DemandNodeType, INDUSTRY_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                                    {
                                        consumerTypeTableName = EpanetStructureConstants.Industries.ELEMENT_NAME;
                                    }
                                    else if (string.Equals(tableRow.DemandNodeType, METER_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                                    {
                                        consumerTypeTableName = EpanetStructureConstants.Meters.ELEMENT_NAME;
                                    }

                                    if (consumerTypeTableName != null)
                                    {
                                        IFogElement consumerElement = Structure[consumerTypeTableName];
                                        IFogField idField = consumerElement.Fields.IDField;
                                        IFogField patternIDFld = consumerElement.Fields["PatternID"];

                                        // The query asks only for the ID and pattern fields and
                                        // selects the consumer rows whose ID equals the row's
                                        // ConsumerID.
                                        IQueryFilter consumerTableFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(consumerElement, true, true, new[] { idField.InternalName, patternIDFld.InternalName }), string.Format("{0}='{1}'", idField.ESRIName, EscapeSqlValue(tableRow.ConsumerID)));

                                        using (FOGCursor consumerCursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, consumerTableFilter))
                                        {
                                            foreach (IFeature consumerFeature in consumerCursor.Features)
                                            {
                                                consumerFeature.SetRowValue(patternIDFld.ESRIIndex, tableRow.PatternID);

                                                // Holds at most two points: first the consumer
                                                // location, then the node's connection point.
                                                var pathPoints = new List<IPoint>(2);

                                                IFogElement cpElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

                                                // Finds the connection point whose ID field equals
                                                // the demand node ID.
                                                IQueryFilter demandPointConnectFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(cpElement, true, true, new[] { cpElement.Fields.IDFieldName }), string.Format("{0}='{1}'", cpElement.Fields.IDField.ESRIName, EscapeSqlValue(demandNodeId)));

                                                using (FOGCursor pointCursor = FOGCursor.MakeSearchCursor(cpElement.ESRIFeatureClass, demandPointConnectFilter, true))
                                                {
                                                    // The line is built only when a connection point is
                                                    // found and both it and the consumer have a
                                                    // non-empty shape. Otherwise pathPoints stays empty.
                                                    if (pointCursor.GetNext() && !pointCursor.CurrentFeature.Shape.IsNullOrEmpty() && !consumerFeature.Shape.IsNullOrEmpty())
                                                    {
                                                        // Both points are projected into the consumer
                                                        // table's spatial reference before the polyline is
                                                        // built.
                                                        pathPoints.Add(GeometryUtils.Project(consumerFeature.ShapeCopy, consumerElement.ESRISpatialReference) as IPoint);
                                                        pathPoints.Add(GeometryUtils.Project(pointCursor.CurrentFeature.ShapeCopy, consumerElement.ESRISpatialReference) as IPoint);
                                                    }
                                                }
                                                demandPointConnectFilter.ReleaseComObject();
                                                demandPointConnectFilter = null;

                                                // The demand row gets a two-point line from the
                                                // consumer to the connection point, or an empty
                                                // polyline when no points were found. UpdateCurrent
                                                // on the consumer cursor commits the new pattern to
                                                // the consumer.
                                                feature.Shape = pathPoints.Count == 0 ? GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolyline, consumerElement.ESRISpatialReference) : GeometryUtils.CreatePolyline(pathPoints);
                                                consumerCursor.UpdateCurrent();

                                                // The projected points are released once the
                                                // polyline has been built from them.
                                                for (int i = 0; i < pathPoints.Count; i++)
                                                {
                                                    CommonUtils.ReleaseComObject(pathPoints[i]);
                                                    pathPoints[i] = null;
                                                }
                                            }
                                        }
                                        consumerTableFilter.ReleaseComObject();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // The transfer flag is stored as a short, -1 for true and 0 for false,
                            // which LoadDemandNodeTableRows reads back as nonzero or zero.
                            feature.SetRowValue(idxDemTransferred, (short)(tableRow.IsDemandTransferred ? -1 : 0));

                            // Commits every value and the shape set on the demand row in this
                            // pass.
                            demNodeTableCursor.UpdateCurrent();
                        }
                    }
                }
                demNodeTablefilter.ReleaseComObject();
            }

            // This is a lazy filter over demandRows and is evaluated again each time it is
            // enumerated: by Any, by the grouping loop and by the insert loop. A row counts as new
            // when its OID is negative, it is not Deleted and it is IsUsed.
            IEnumerable<EpanetDemandNodeTableRow> addedRows = demandRows.Where(demNodeTableRow => demNodeTableRow.OID < 0 && !demNodeTableRow.Deleted && demNodeTableRow.IsUsed);

            if (addedRows.Any())
            {
                // Maps demand type to consumer ID to consumer point. Each point starts as null and
                // is filled in when the consumer table scan finds that ID. Types are compared
                // ignoring case, but the inner IDs use the default comparison, which is
                // case-sensitive.
                var linkedConsumers = new Dictionary<string, Dictionary<string, IPoint>>(StringComparer.CurrentCultureIgnoreCase);
                foreach (EpanetDemandNodeTableRow tableRow in addedRows)
                {
                    // New rows without a consumer or a type are still inserted later, but they get
                    // no consumer point and so an empty line.
                    if (string.IsNullOrEmpty(tableRow.ConsumerID) || string.IsNullOrEmpty(tableRow.DemandNodeType))
                    {
                        continue;
                    }

                    Dictionary<string, IPoint> consumerTypeMap;
                    if (!linkedConsumers.TryGetValue(tableRow.DemandNodeType, out consumerTypeMap))
                    {
                        linkedConsumers[tableRow.DemandNodeType] = consumerTypeMap = new Dictionary<string, IPoint>();
                    }
                    if (!consumerTypeMap.ContainsKey(tableRow.ConsumerID))
                    {
                        consumerTypeMap.Add(tableRow.ConsumerID, null);
                    }
                }

                foreach (var entry in linkedConsumers)
                {
                    string tableName;
                    if (string.Equals(entry.Key, POPULATION_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Populations.ELEMENT_NAME;
                    }
                    else if (string.Equals(entry.Key, INDUSTRY_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Industries.ELEMENT_NAME;
                    }
                    else if (string.Equals(entry.Key, METER_DEMAND_TYPE_ID, StringComparison.OrdinalIgnoreCase))
                    {
                        tableName = EpanetStructureConstants.Meters.ELEMENT_NAME;
                    }
                    else
                    {
                        continue;
                    }

                    var consumerIds = entry.Value;
                    IFogElement consumerElement = Structure[tableName];
                    // Scans every consumer with a non-null ID in that table, reading only the ID
                    // field, so the dictionary lookup below never gets a null key.
                    IQueryFilter consumerQueryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(consumerElement, true, true, new[] { consumerElement.Fields.IDFieldName }), string.Format("{0} IS NOT NULL", consumerElement.Fields.IDField.ESRIName));

                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(consumerElement.ESRIFeatureClass, consumerQueryFilter, true))
                    {
                        foreach (IFeature feature in cursor.Features)
                        {
                            string id = (string)feature.GetRowValue(consumerElement.Fields.IDField.ESRIIndex);
                            if (consumerIds.ContainsKey(id))
                            {
                                // A consumer point is projected into the demand table's spatial
                                // reference. IDs that are never found keep a null point.
                                consumerIds[id] = (IPoint)GeometryUtils.Project(feature.ShapeCopy, element.ESRISpatialReference);
                            }
                        }
                    }
                    consumerQueryFilter.ReleaseComObject();
                }

                IPoint demandPoint = null;

                IFogElement cpElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

                // The demand point is the connection point whose FaceID field equals the node ID.
                // Only the first match is used.
                IQueryFilter demandPointConnectFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(cpElement, true, true, new[] { cpElement.Fields.IDFieldName }), string.Format("{0} IS NOT NULL AND {0}='{1}'", cpElement.Fields.FaceIDField.ESRIName, EscapeSqlValue(demandNodeId)));
                using (FOGCursor pointCursor = FOGCursor.MakeSearchCursor(cpElement.ESRIFeatureClass, demandPointConnectFilter, true))
                {
                    if (pointCursor.GetNext())
                    {
                        IFeature pointFeat = pointCursor.CurrentFeature;
                        if (!pointFeat.Shape.IsNullOrEmpty())
                        {
                            demandPoint = GeometryUtils.Project(pointFeat.ShapeCopy, element.ESRISpatialReference) as IPoint;
                        }
                    }
                }
                demandPointConnectFilter.ReleaseComObject();

                // A single feature buffer is reused for all new rows. Every field and the shape
                // are set again for each row before it is inserted.
                using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass, true))
                {
                    IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer(featureClass);
                    foreach (EpanetDemandNodeTableRow tableRow in addedRows)
                    {
                        featureBuffer.SetRowValue(demandNodeIDasField.ESRIIndex, demandNodeId);
                        featureBuffer.SetRowValue(idxDemandType, tableRow.DemandNodeType);
                        featureBuffer.SetRowValue(idxDemPattID, tableRow.PatternID);
                        featureBuffer.SetRowValue(idxDemand, tableRow.Demand);
                        featureBuffer.SetRowValue(idxDemCoeff, tableRow.DemandCoefficient);
                        featureBuffer.SetRowValue(idxDemandZoneID, tableRow.DemandZoneID);
                        featureBuffer.SetRowValue(idxConsumerID, tableRow.ConsumerID);
                        featureBuffer.SetRowValue(idxDemTransferred, (short)(tableRow.IsDemandTransferred ? -1 : 0));

                        IPoint consumerPoint = null;
                        Dictionary<string, IPoint> consumerMap;
                        // The consumer point is looked up only for rows that were grouped above.
                        // For any other row, consumerPoint stays null.
                        if (!string.IsNullOrEmpty(tableRow.ConsumerID) && !string.IsNullOrEmpty(tableRow.DemandNodeType) && linkedConsumers.TryGetValue(tableRow.DemandNodeType, out consumerMap))
                        {
                            consumerMap.TryGetValue(tableRow.ConsumerID, out consumerPoint);
                        }
                        // A line from the consumer to the demand point is drawn only when both
                        // points exist and are non-empty. Otherwise the row gets an empty polyline
                        // in the demand table's spatial reference.
                        if (!demandPoint.IsNullOrEmpty() && !consumerPoint.IsNullOrEmpty())
                        {
                            featureBuffer.Shape = GeometryUtils.CreatePolyline(new[] { consumerPoint, demandPoint });
                        }
                        else
                        {
                            featureBuffer.Shape = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolyline, element.ESRISpatialReference);
                        }

                        // The new OID is written back to the row object, so a later save treats
                        // the row as stored rather than new.
                        tableRow.OID = cursor.InsertFeature(featureBuffer);
                    }
                    featureBuffer.ReleaseComObject();
                }
                // The demand point projected above is released once every insert has used it.
                demandPoint.ReleaseComObject();
            }
        }
        /// <summary>
        /// Clears the demand node table rows.
        /// </summary>
        /// <param name="demandNodeID">The demand node ID.</param>
        public void ClearDemandNodeTableRows(string demandNodeID)
        {
            // Removes every demand row of the node in one call, then unlinks consumers in all
            // three consumer tables. Unlike the delete pass in SaveDemandNodeTableRows, consumers
            // are matched by their own DemandNodeID field, not by the consumer IDs in the rows.
            var element = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];

            IQueryFilter demNodeTablefilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", element.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID), EscapeSqlValue(demandNodeID)));
            GdbUtils.ClearTable(element.ESRITable, demNodeTablefilter);
            demNodeTablefilter.ReleaseComObject();

            var tables = new[] { EpanetStructureConstants.Populations.ELEMENT_NAME, EpanetStructureConstants.Industries.ELEMENT_NAME, EpanetStructureConstants.Meters.ELEMENT_NAME };
            IFogElement consumerElement;
            IFogField demandNodeFld;
            IQueryFilter consumerTableFilter;

            foreach (string table in tables)
            {
                consumerElement = Structure[table];
                demandNodeFld = consumerElement.Fields["DemandNodeID"];
                // Only consumers whose DemandNodeID equals this node are selected, so consumers
                // linked to other nodes are left as they are.
                consumerTableFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", demandNodeFld.ESRIName, EscapeSqlValue(demandNodeID)));
                using (FOGCursor consumerCursor = FOGCursor.MakeUpdateCursor(consumerElement.ESRIFeatureClass, consumerTableFilter))
                {
                    int idxPipeID = consumerElement.Fields.FindESRIIndex("PipeID");
                    int idxAllocMeth = consumerElement.Fields.FindESRIIndex("AllocationMethod");
                    foreach (IFeature fr in consumerCursor.Features)
                    {
                        // Clears the same three link fields as the delete pass in
                        // SaveDemandNodeTableRows, one consumer at a time through the update
                        // cursor.
                        fr.SetRowValue(idxAllocMeth, null);
                        fr.SetRowValue(demandNodeFld.ESRIIndex, null);
                        fr.SetRowValue(idxPipeID, null);
                        consumerCursor.UpdateCurrent();
                    }
                }
                consumerTableFilter.ReleaseComObject();
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted where clause literal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside the quoted literal of a where
            // clause. A null value stays null, and string.Format then writes nothing between the
            // quotes.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
