/*
 * Keeps an in-memory set of rows for one geodatabase table, tracks each row's pending status, and
 * writes the pending changes back to the table. Rows live in an ordered list and, when the element
 * has an id field, also in a map keyed by object id. Add and Remove only change the list, the map
 * and the row statuses. ApplyAllRows then deletes, inserts and updates table rows in that order
 * and resets the statuses. Subclasses can override MakeNewCollection so that Clone and
 * CollectRowsOfStatus return collections of their own type.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.Row;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FOG.Project
{
    /// <summary>
    /// Class containg IFogRows
    /// </summary>
    public class FogRowCollectionBase : IFogRowCollection
    {
        /// <summary>
        /// A negative value turns off object id indexing, so Add only appends. It stays 0 until
        /// IdFieldFogName is given a non-empty name.
        /// </summary>
        protected int m_idFieldIndex;
        protected string m_idFieldName;
        /// <summary>
        /// Holds every row in the order it was added, including rows marked ToDelete, until
        /// ApplyAllRows or Remove drops them.
        /// </summary>
        protected IList<IFogRow> m_rows = new List<IFogRow>();
        /// <summary>
        /// Only holds rows with an object id of zero or more that were added while id indexing was
        /// on.
        /// </summary>
        protected IDictionary<int, IFogRow> m_rowByOid = new Dictionary<int, IFogRow>();

        public FogRowCollectionBase(IFogElement element)
        {
            Element = element;
            // Setting this property also looks up m_idFieldIndex, which decides how Add behaves.
            IdFieldFogName = ((IDbSetFields)Element.Fields).FaceIDFieldName;
        }


        #region IFogRowCollection Members

        public virtual void Add(IFogRow row)
        {
            // With no id field, rows are appended without a duplicate check and GetByOID will not
            // find them.
            if (m_idFieldIndex < 0)
            {
                m_rows.Add(row);
            }
            else
            {
                int oid = row.OID;
                IFogRow compareWith;
                // A second row with the same object id is accepted only if it replaces a row that
                // was marked for deletion.
                if (m_rowByOid.TryGetValue(oid, out compareWith))
                {
                    UpdateExistingRowByNew(compareWith, row);
                }
                else
                {
                    RegisterNewRow(row);
                }
            }

        }

        protected void UpdateExistingRowByNew(IFogRow existingRow, IFogRow newRow)
        {
            // The existing row object stays in the list and map and takes the new row's values, so
            // the pending delete becomes an update. For example, Remove on valid row 5 followed by
            // Add of a new row 5 leaves one row 5 with status ToUpdate.
            if (existingRow.RowStatus == FogRowStatuses.ToDelete)
            {
                existingRow.FromFogRow(newRow);
                existingRow.RowStatus = FogRowStatuses.ToUpdate;
            }
            else
            {
                throw new ArgumentException("There is a row with the same oid in collection");
            }
        }

        protected void RegisterNewRow(IFogRow row)
        {
            m_rows.Add(row);
            // Rows with negative object ids, such as rows not yet inserted, are listed but not
            // mapped.
            if (row.OID >= 0)
            {
                m_rowByOid[row.OID] = row;
            }
        }

        public virtual void Remove(IFogRow row)
        {
            // Rows that were never written to the table can be dropped at once. Any other row is
            // only marked, so that ApplyAllRows can delete it from the table.
            if (row.RowStatus == FogRowStatuses.ToInsert)
            {
                m_rows.Remove(row);
                if (row.OID >= 0)
                {
                    m_rowByOid.Remove(row.OID);
                }
            }
            else
            {
                row.RowStatus = FogRowStatuses.ToDelete;
            }
        }

        public IFogRow this[int index]
        {
            get
            {
                return m_rows[index];
            }
        }

        public virtual void Clear()
        {
            m_rows.Clear();
            m_rowByOid.Clear();
        }

        public IFogRowCollection Clone(bool shallowClone)
        {
            // The new collection gets the same row objects, not copies, and runs them through its
            // own Add rules.
            IFogRowCollection res = MakeNewCollection();
            for (int i = 0; i < m_rows.Count; i++)
            {
                res.Add(this[i]);
            }
            return res;
        }

        public int Count
        {
            get { return m_rows.Count; }
        }

        public IFogElement Element
        {
            get;
            private set;
        }

        public string IdFieldFogName
        {
            get
            {
                return m_idFieldName;
            }
            set
            {
                m_idFieldName = value;
                if (!string.IsNullOrEmpty(m_idFieldName))
                {
                    m_idFieldIndex = ((IDbSetFields)Element.Fields).FindESRIIndex(m_idFieldName);
                }
            }
        }

        public IFogRowCollection CollectRowsOfStatus(FogRowStatuses status)
        {
            IFogRowCollection result = MakeNewCollection();
            foreach (IFogRow row in this)
            {
                if (row.RowStatus == status)
                {
                    result.Add(row);
                }
            }
            return result;
        }

        public IQueryFilter MakeStandardQuery()
        {
            // Example: rows with object ids 3, -1 and 7 give ",3,7", which is trimmed to "3,7" and
            // used as "OIDFIELD IN (3,7)". Returns null when no row has an object id of zero or
            // more.
            string oidsStr = "";
            foreach (IFogRow row in this)
            {
                oidsStr += (row.OID >= 0) ? "," + row.OID : "";
            }
            if (!string.IsNullOrEmpty(oidsStr))
            {
                oidsStr = oidsStr.Substring(1);
                return GdbUtils.CreateQueryFilter("", string.Format("{0} IN ({1})", ((IFogDataLayerSet)Element).ESRITable.OIDFieldName, oidsStr));
            }
            return null;
        }

        /// <returns>IFogRow if exists and null if not</returns>
        public IFogRow GetByOID(int oid)
        {
            IFogRow res;
            m_rowByOid.TryGetValue(oid, out res);
            return res;
        }

        #endregion

        #region IEnumerable<IFogRow> Members

        public IEnumerator<IFogRow> GetEnumerator()
        {
            return m_rows.GetEnumerator();
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (m_rows as System.Collections.IEnumerable).GetEnumerator();
        }

        #endregion

        protected virtual IFogRowCollection MakeNewCollection()
        {
            return new FogRowCollectionBase(Element);
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            Clear();
            m_rows = null;
            m_rowByOid = null;
        }
        #endregion

        public bool CheckIfCollectionHasBeenUpdated()
        {
            // Returns true as soon as any row has a status other than Valid.
            foreach (IFogRow row in this)
            {
                if (row.RowStatus != FogRowStatuses.Valid)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void ApplyAllRows()
        {
            IFogElement element = Element;
            try
            {
                // Deletes run first, so an id freed by a deleted row cannot clash with rows
                // inserted or updated later in this call.
                IFogRowCollection toDelete = CollectRowsOfStatus(FogRowStatuses.ToDelete);
                IQueryFilter q = toDelete.MakeStandardQuery();
                if (q != null)
                {
                    using (FOGCursor c = FOGCursor.MakeUpdateCursor(((IFogDataLayerSet)element).ESRITable, q))
                    {
                        foreach (IRow row in c.Rows)
                        {
                            c.DeleteCurrent();
                        }
                    }
                    foreach (IFogRow row in toDelete)
                    {
                        // The status is switched to ToInsert only so that Remove takes the row out
                        // of the list and map instead of marking it again.
                        row.RowStatus = FogRowStatuses.ToInsert;
                        this.Remove(row);
                    }
                }

                IFogRowCollection toInsert = CollectRowsOfStatus(FogRowStatuses.ToInsert);
                if (toInsert.Count > 0)
                {
                    using (FOGCursor cursor = FOGCursor.MakeInsertCursor(((IFogDataLayerSet)element).ESRITable, true))
                    {
                        foreach (IFogRow row in toInsert)
                        {
                            // Each row gets a new buffer from the table before its values are
                            // copied in and inserted.
                            IRowBuffer rowBuff = ((IFogDataLayerSet)element).ESRITable.CreateRowBuffer();
                            row.ToRowBuffer(rowBuff);
                            int newOId = cursor.InsertRow(rowBuff);
                            IFogRow registered;
                            // The old map entry is removed only when it points to this row, so
                            // another row kept under the same object id stays mapped.
                            if (m_rowByOid.TryGetValue(row.OID, out registered) && registered == row)
                            {
                                m_rowByOid.Remove(row.OID);
                            }
                            // The row takes its new object id here and is then mapped again under
                            // that id.
                            row.OnNewRowInserted(newOId);
                            if (m_idFieldIndex >= 0 && newOId >= 0)
                            {
                                m_rowByOid[newOId] = row;
                            }
                        }
                    }
                    // Statuses become Valid only after the insert cursor has been disposed.
                    foreach (IFogRow row in toInsert)
                    {
                        row.RowStatus = FogRowStatuses.Valid;
                    }
                }

                IFogRowCollection toUpdate = CollectRowsOfStatus(FogRowStatuses.ToUpdate);
                IQueryFilter q2 = toUpdate.MakeStandardQuery();
                if (q2 != null)
                {
                    using (FOGCursor c = FOGCursor.MakeUpdateCursor(((IFogDataLayerSet)element).ESRITable, q2))
                    {
                        foreach (IRow row in c.Rows)
                        {
                            // The toUpdate collection may not have mapped the row by object id, so
                            // a linear search is used as the fallback.
                            IFogRow fogRow = toUpdate.GetByOID(row.OID);
                            if (fogRow == null)
                            {
                                foreach (IFogRow candidate in toUpdate)
                                {
                                    if (candidate.OID == row.OID)
                                    {
                                        fogRow = candidate;
                                        break;
                                    }
                                }
                            }
                            // Copies the in-memory values into the fetched table row and then
                            // writes that row back through the cursor.
                            fogRow.ToRowBuffer(row);
                            c.UpdateCurrent();
                        }
                    }
                    foreach (IFogRow row in toUpdate)
                    {
                        row.RowStatus = FogRowStatuses.Valid;
                    }
                };
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as FogApplyRowsException. The message names the table
                // and includes the original message.
                string message = string.Format(FOG.Common.Properties.Resources.FAILED_TO_INSERT_ROW_TO_TABLE, ((IFogDataLayerSet)Element).DBName, ex.Message);
                COMException comEx = ex as COMException;
                if (comEx != null)
                {
                    // For COM errors the spatial index hint is appended. For this one error code,
                    // a line break is put before the hint.
                    if (comEx.ErrorCode == -2147216894)
                    {
                        message += Environment.NewLine;
                    }
                    message += FOG.Common.Properties.Resources.PLEASE_RECALCULATE_SPATIAL_INDEX;
                }
                throw new FogApplyRowsException(message, ex);
            }
        }

    }
}
