/*
 * Exports rows from one table to another in two passes that share the same checks. InsertNewRows
 * writes each row the sorting filter allows to insert straight into the target through an insert
 * cursor, while ReadRowsLiableToUpdate gathers each row the filter allows to update into a
 * collection of partial row buffers. For every source row, both passes step the progress bar, drop
 * rows the row filter rejects, read the source id through IdAdapter, ask SortingFilter, and copy
 * the values with CopyingStrategy. Abort and export exceptions pass through unchanged; any other
 * error is wrapped with the table name and the current id.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Objects.Row;

namespace FOG.Project.ExportImport.Core.Export
{
    public class TableToTableExportCopyingStrategy : TableToTableCopyingStrategy
    {
        #region Export Import methods

        /// <summary>
        /// Must be set before either pass runs; Validate throws if it is null.
        /// </summary>
        public IIdAdapterForExport IdAdapter { get; set; }

        public void InsertNewRows( ITable sourceTable, ITable targetDataset )
        {
            // Checks the required collaborators and fills in the default progress bar and row
            // filter, so the loop can call them without null checks.
            Validate();
          using( var targetCursor = FOGCursor.MakeInsertCursor( targetDataset ) )
            using( var sourceCursor = FOGCursor.MakeSearchCursor( sourceTable ) )
            {
                // One id object serves every row, and ReadSourceIdValue overwrites it each time.
                // In this loop it is only passed to the sorting filter and used in the error
                // message.
                IFogUniqueRowId sourceId = IdAdapter.CreateRowId();
                foreach( IRow sourceRow in sourceCursor.Rows )
                {
                    try
                    {
                        // Steps before any check, so skipped rows are counted too and progress
                        // advances once per source row.
                        ProgressBar.Step();
                        if( IsIncorrectRow( sourceRow ) )
                        {
                            continue;
                        }
                        // Runs after the row filter and before the sorting filter, because the
                        // insert decision depends on this row's id.
                        IdAdapter.ReadSourceIdValue( sourceRow, sourceId );
                        if( SortingFilter.CantInsertEntity( sourceId ) )
                        {
                            continue;
                        }
                        // A fresh buffer for each row: the copying strategy fills it,
                        // OnInsertingRow may adjust it, and only then is it written through the
                        // cursor.
                        var targetRow = GdbUtils.CreateRowBuffer( targetDataset );
                        CopyingStrategy.CopyValues( sourceRow, targetRow );
                        OnInsertingRow( targetRow );
                        targetCursor.InsertRow( targetRow );
                    }
                    catch( OperationAbortedException )
                    {
                        // Rethrown as they are, so an abort and export-specific errors reach the
                        // caller with their own type instead of being wrapped below.
                        throw;
                    }
                    catch( FogExportImportException )
                    {
                        throw;
                    }
                    catch( Exception ex )
                    {
                        // The message names the source table and the id's text. If the failure
                        // happens before ReadSourceIdValue, the id still holds the previous row's
                        // value, or nothing on the first row.
                        throw new Exception( String.Format( FOG.Common.Properties.Resources.EXPORT_ERROR_TEMPLATE, GdbUtils.GetTableName( sourceTable ), sourceId ), ex );
                    }
                }
            }
        }
        /// <summary>
        /// Hook for derived classes to change the target buffer just before it is inserted; the
        /// base version does nothing.
        /// </summary>
        protected virtual void OnInsertingRow( IRowBuffer targetRowBuffer )
        {
        }

        /// <summary>
        /// Collects, without writing anything, the rows whose ids the sorting filter allows to
        /// update, each as a partial row buffer keyed by its id.
        /// </summary>
        public IFogPartialRowBufferUniqueCollection ReadRowsLiableToUpdate( ITable sourceDataset, ITable targetDataset )
        {
            Validate();
            IFogPartialRowBufferUniqueCollection rows = new FogPartialRowBufferUniqueCollection();
            using( var cursor = FOGCursor.MakeSearchCursor( sourceDataset ) )
            {
                IFogUniqueRowId rowId = IdAdapter.CreateRowId();
                foreach( IRow sourceRow in cursor.Rows )
                {
                    try
                    {
                        this.ProgressBar.Step();
                        if( IsIncorrectRow( sourceRow ) )
                        {
                            continue;
                        }
                        IdAdapter.ReadSourceIdValue( sourceRow, rowId );
                        if( SortingFilter.CantUpdateEntity( rowId ) )
                        {
                            continue;
                        }
                        var row = new FogPartialRowBuffer( rowId );
                        CopyingStrategy.CopyValues( sourceRow, row );
                        rows.Add( row );
                        // A new id object for the next row, so the following ReadSourceIdValue
                        // does not write into the object just passed to the buffer.
                        rowId = IdAdapter.CreateRowId();
                    }
                    catch( OperationAbortedException )
                    {
                        throw;
                    }
                    catch( FogExportImportException )
                    {
                        throw;
                    }
                    catch( Exception ex )
                    {
                        throw new Exception( String.Format( FOG.Common.Properties.Resources.EXPORT_ERROR_TEMPLATE,
                            GdbUtils.GetTableName( sourceDataset ), rowId ), ex );
                    }
                }
                // Returned from inside the using block; the cursor is still disposed on return.
                return rows;
            }
        }

        #endregion
        /// <summary>
        /// Checks IdAdapter before the base checks, so a missing IdAdapter is reported first even
        /// when other properties are missing as well.
        /// </summary>
        protected override void Validate()
        {
            if( IdAdapter == null )
            {
                throw new InvalidOperationException( "IdAdapater is not specified" );
            }
            base.Validate();
        }
    }
}
