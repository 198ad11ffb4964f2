/*
 * Reads rows of the connection table into an in-memory row collection and writes the edits from
 * such a collection back to the table. Both reading and writing first refresh the table element
 * from Structure, then take a query filter from a pool built from the caller's where clause.
 * Writing runs in RowsWritingTask: deleted and changed rows are applied through update cursors
 * limited by that filter, and created rows are inserted afterwards. Editing sessions are handed
 * out by the Edit and Create methods, while a direct delete by where clause bypasses the row
 * collection entirely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{

    /// <summary>
    /// Represents a dataset containing rows from the runoff area connection table.
    /// </summary>
    public class FogConnectionTableRowsDataset : IFogConnectionRowDataset, IFogConnectionRowDataset2
    {
        /// <summary>
        /// Shared by every read and write of this dataset. The providers taken from it are held in
        /// using blocks.
        /// </summary>
        readonly SimpleQueryFilterPool m_queryFilterPool = new SimpleQueryFilterPool();

        public IFogStructure Structure { get; set; }
        protected IFogElement m_connectionTableElement;
        protected ITable m_connectionTable;

        /// <summary>
        /// Re-reads the element and the table from Structure on every call, so Structure must be
        /// set before any read or write.
        /// </summary>
        protected virtual void InitDatabaseMembers()
        {
            this.m_connectionTableElement = this.Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            if (this.m_connectionTableElement != null)
            {
                this.m_connectionTable = this.m_connectionTableElement.ESRITable;
            }
        }

        /// <summary>
        /// Rows whose catchment ID or connection point ID is null are left out of the result.
        /// </summary>
        public IFogConnectionTableRowCollection GetConnectionTableRows(string query)
        {
            IFogConnectionTableRowCollection rows = CreateNewRowCollection();
            InitDatabaseMembers();
            // The default filter ignores the rows argument; a derived class can use it to narrow
            // the query.
            using (var filterProvider = ConstructFilterForUserQuery(rows, query))
            {
                var filter = filterProvider.Filter;
                using (var table = FOGCursor.MakeSearchCursor(this.m_connectionTable, filter, true))
                {
                    foreach (var row in table.Rows)
                    {
                        var poolRow = ToConnectionRowObject(row);
                        if (poolRow != null)
                        {
                            rows.Add(poolRow);
                        }
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// LOCKED may be null in the table, and null reads as unlocked. Returns null when either ID
        /// is missing, which GetConnectionTableRows treats as a row to skip.
        /// </summary>
        protected virtual IFogConnectionTableRow ToConnectionRowObject(IRow connectionTableRow)
        {
            string catchmentId = this.m_connectionTableElement.GetRowValue<string>(connectionTableRow, StructureConstants.ConnectionTable.CATCHMENT_ID);
            string connectionPointId = this.m_connectionTableElement.GetRowValue<string>(connectionTableRow, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
            bool isLocked = this.m_connectionTableElement.GetNullableRowValue<bool>(connectionTableRow, StructureConstants.ConnectionTable.LOCKED) ?? false;
            if (catchmentId == null || connectionPointId == null) { return null; }

            return new FogConnectionTableRow(connectionTableRow.OID, catchmentId, connectionPointId, isLocked);
        }

        /// <summary>
        /// Applies the collection's Created, Changed and Assigned states to the table. The query
        /// limits which existing rows the deletes and updates can reach.
        /// </summary>
        public void SetConnectionTableRows(IFogConnectionTableRowCollection rows, string query)
        {
            InitDatabaseMembers();
            RowsWritingTask task = InstantiateRowWriting(rows, query);
            task.Write();
        }

        /// <summary>
        /// A derived dataset can return a derived task here to change row validation or field
        /// mapping.
        /// </summary>
        protected virtual RowsWritingTask InstantiateRowWriting(IFogConnectionTableRowCollection rows, string query)
        {
            return new RowsWritingTask(this) { Query = query, Rows = rows };
        }

        protected class RowsWritingTask
        {
            private readonly FogConnectionTableRowsDataset m_parent;

            public RowsWritingTask(FogConnectionTableRowsDataset parent)
            {
                this.m_parent = parent;
            }

            public IFogConnectionTableRowCollection Rows { get; set; }
            public String Query { get; set; }

            protected IFogElement ConnectionElement { get { return this.m_parent.m_connectionTableElement; } }
            ITable ConnectionTable { get { return this.m_parent.m_connectionTable; } }
            protected IFogStructure Structure { get { return this.m_parent.Structure; } }

            /// <summary>
            /// Example: a row with OID 7 that is changed but falls outside Query is never reached
            /// by the update cursor, so it stays unchanged in the table. The filter is built only
            /// when there are deletes or updates, and inserts run last, after the filter is
            /// released.
            /// </summary>
            public void Write()
            {
                if (Rows == null) { throw new InvalidOperationException("Rows are not initialized"); }

                var deletedRows = this.Rows.FindDeletedItems();
                var changedRows = this.Rows.FindChangedItems();
                var addedRows = this.Rows.FindCreatedItems();

                if (deletedRows.Count > 0 || changedRows.Count > 0)
                {
                    using (var queryFilterProvider = this.m_parent.ConstructFilterForUserQuery(Rows, Query))
                    {
                        var queryFilter = queryFilterProvider.Filter;
                        DeleteRows(deletedRows, queryFilter);
                        UpdateRows(changedRows, queryFilter);
                    }
                }

                AddRows(addedRows);
            }

            /// <summary>
            /// A single row buffer is filled and inserted for each valid row, so the fields written
            /// by ToConnectionRowBuffer are overwritten on each pass. The buffer is released after
            /// the loop.
            /// </summary>
            private void AddRows(IFogConnectionTableRowCollection addedRows)
            {
                if (addedRows.Count <= 0) { return; }

                using (FOGCursor rowInserterCursor = FOGCursor.MakeInsertCursor(this.ConnectionTable, true))
                {
                    IRowBuffer connectionTableRowBuffer = GdbUtils.CreateRowBuffer(this.ConnectionTable);
                    foreach (var row in addedRows)
                    {
                        if (IsConnectionRowValid(row))
                        {
                            ToConnectionRowBuffer(row, connectionTableRowBuffer);
                            rowInserterCursor.InsertRow(connectionTableRowBuffer);
                        }
                    }
                    CommonUtils.ReleaseComObject(connectionTableRowBuffer);
                }
            }

            /// <summary>
            /// Walks the table rows under the filter and matches each one to a changed row by OID.
            /// A table row with no changed counterpart yields null, fails IsConnectionRowValid and
            /// is left untouched. When OIDs are duplicated, only the first changed row is written.
            /// </summary>
            private void UpdateRows(IFogConnectionTableRowCollection changedRows, IQueryFilter queryFilter)
            {
                if (changedRows.Count <= 0) { return; }

                var rowsLookupByOID = changedRows.ToLookup(connection => connection.OID);
                using (FOGCursor rowUpdaterCursor = FOGCursor.MakeUpdateCursor(this.ConnectionTable, queryFilter))
                {
                    foreach (var row in rowUpdaterCursor.Rows)
                    {
                        var connectionTableRow = rowsLookupByOID[row.OID].FirstOrDefault();
                        if (IsConnectionRowValid(connectionTableRow))
                        {
                            // The cursor's own row serves as the buffer, and UpdateCurrent then
                            // stores it.
                            ToConnectionRowBuffer(connectionTableRow, row);
                            rowUpdaterCursor.UpdateCurrent();
                        }
                    }
                }
            }

            /// <summary>
            /// Deletes each table row under the filter whose OID is in the set. A broken row whose
            /// OID falls outside the filter is not deleted.
            /// </summary>
            private void DeleteRows(IFogConnectionTableRowCollection deletedRows, IQueryFilter queryFilter)
            {
                if (deletedRows.Count <= 0) { return; }
                var deletedRowsLookup = new HashSet<int>(deletedRows.Select(connection => connection.OID).Distinct());
                using (FOGCursor rowDeleterCursor = FOGCursor.MakeUpdateCursor(this.ConnectionTable, queryFilter))
                {
                    foreach (var rowInTable in rowDeleterCursor.Rows)
                    {
                        if (deletedRowsLookup.Contains(rowInTable.OID))
                        {
                            rowDeleterCursor.DeleteCurrent();
                        }
                    }
                }
            }

            /// <summary>
            /// Override this method to filter certain rows from adding/updating the row set using the table
            /// </summary>
            /// <param name="connectionRow"></param>
            /// <returns></returns>
            protected virtual bool IsConnectionRowValid(IFogConnectionTableRow connectionRow)
            {
                // This check also skips the null that UpdateRows gets for a table row with no
                // matching OID.
                return connectionRow != null;
            }

            /// <summary>
            /// Transition from the connection row object (pool internal representation) to the underlying 
            /// RowBuffer object.
            /// Basically fills the row buffer given one of the rows.
            /// </summary>
            /// <param name="connectionTableRowBuffer"></param>
            protected virtual void ToConnectionRowBuffer(IFogConnectionTableRow connectionRowObject, IRowBuffer connectionTableRowBuffer)
            {
                // Writes only the two IDs and the lock flag; the OID is not written.
                this.ConnectionElement.SetRowValue(connectionTableRowBuffer, StructureConstants.ConnectionTable.CATCHMENT_ID, connectionRowObject.CatchmentID);
                this.ConnectionElement.SetRowValue(connectionTableRowBuffer, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, connectionRowObject.ConnectionPointID);
                this.ConnectionElement.SetRowValue(connectionTableRowBuffer, StructureConstants.ConnectionTable.LOCKED, connectionRowObject.Locked);
            }
        }

        public virtual IFogConnectionTableRowCollection CreateNewRowCollection()
        {
            return new FogConnectionTableRowCollection();
        }

        /// <summary>
        /// The default ignores the rows and uses no field list. The overload that takes field names
        /// builds a field list instead.
        /// </summary>
        protected virtual SimpleQueryFilterPool.QueryFilterProvider ConstructFilterForUserQuery(IFogConnectionTableRowCollection rows, String query)
        {
            return ConstructFilterForInvariantQuery(query);
        }

        protected SimpleQueryFilterPool.QueryFilterProvider ConstructFilterForInvariantQuery(String query)
        {
            // A null query becomes an empty where clause.
            return m_queryFilterPool.GetFreeQueryFilter(String.Empty, query ?? String.Empty);
        }

        protected virtual SimpleQueryFilterPool.QueryFilterProvider ConstructFilterForUserQuery(String[] fields, String query)
        {
            return m_queryFilterPool.GetFreeQueryFilter(FogQueryConstructor.MakeFieldsList(this.m_connectionTableElement, true, false, fields), query ?? String.Empty);
        }

        public IFogConnectionRowEditingSession EditConnections(string query)
        {
            return new FogConnectionRowEditingSession(this, query);
        }

        /// <summary>
        /// Same session type as EditConnections, with a null query.
        /// </summary>
        public IFogConnectionRowEditingSession EditAllConnections()
        {
            return new FogConnectionRowEditingSession(this, null);
        }

        /// <summary>
        /// Uses a separate session type for new rows, which takes no query.
        /// </summary>
        public IFogConnectionRowEditingSession CreateNewConnections()
        {
            return new FogNewConnectionRowEditingSession(this);
        }

        /// <summary>
        /// Deletes straight from the table by where clause, without loading rows or using the
        /// filter pool. The filter is released afterwards.
        /// </summary>
        public void DeleteConnectionsByQueryInvariant(String whereClause)
        {
            InitDatabaseMembers();
            ITable connectionTable = this.m_connectionTableElement.ESRITable;
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, whereClause);
            GdbUtils.ClearTable(connectionTable, queryFilter);
            CommonUtils.ReleaseComObject(queryFilter);
        }
    }
}
