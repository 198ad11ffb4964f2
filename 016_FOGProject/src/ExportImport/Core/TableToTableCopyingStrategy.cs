/*
 * Base for table-to-table copy passes. It holds the sorting filter, row filter, copying strategy
 * and progress bar, and provides Validate, which derived passes call first.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ProgressBars;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public abstract class TableToTableCopyingStrategy
    {
        #region Export Import methods

        public IFogInsertUpdateSortingFilter SortingFilter { get; set; }
        public IFogSingleRowFilter RowFilter { get; set; }
        public IFogRowCopyingStrategy CopyingStrategy { get; set; }
        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Throws when the sorting filter or copying strategy is missing. A missing progress bar
        /// becomes DummyProgressBar and a missing row filter becomes one that accepts every row,
        /// and these defaults stay on the object after the call.
        /// </summary>
        protected virtual void Validate()
        {
            if( SortingFilter == null )
            {
                throw new System.InvalidOperationException( "SortingFilter is not specified" );
            }
            if( CopyingStrategy == null )
            {
                throw new System.InvalidOperationException( "CopyingStrategy is not specified" );
            }
            if( ProgressBar == null )
            {
                this.ProgressBar = new DummyProgressBar();
            }
            if( RowFilter == null )
            {
                RowFilter = new DummySingleRowFilter();
            }
        }

        #endregion
        
        /// <summary>
        /// Call only after Validate, since RowFilter may still be null before it.
        /// </summary>
        protected bool IsIncorrectRow( IRow sourceRow )
        {
            return !RowFilter.IsCorrectRow( sourceRow );
        }
    }
}
