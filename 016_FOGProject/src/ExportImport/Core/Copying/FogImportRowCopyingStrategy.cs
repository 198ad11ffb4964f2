/*
 * Copies a source row's values into either a geodatabase row buffer or a partial row buffer,
 * handing each call to a copier built from FieldMapping. Each copier is created on its first use
 * and then reused, so FieldMapping must be set before the first copy. Unlike the simple strategy,
 * no projector is given to these copiers.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ExportImport.Core.Copying
{
    public class FogImportRowCopyingStrategy : FogRowCopyingStrategy
    {
        #region ExportImport Members

        public IFogElement TargetElement { get; set; }
        public IFieldMappingWithConverters FieldMapping { get; set; }

        private RowCopierToRow CopierToRow { get; set; }
        private RowCopierToPartialRowBuffer CopierToPartialRowBuffer { get; set; }

        #endregion
        #region IFogRowCopyingStrategy Members

        public override void CopyValues( IRow sourceRow, IRowBuffer targetRow )
        {
            // The copier receives FieldMapping only when it is built, so reassigning FieldMapping
            // after the first call does not reach it.
            if( CopierToRow == null )
            {
                CopierToRow = new RowCopierToRow( FieldMapping );
            }
            CopierToRow.CopyValues( sourceRow, targetRow );
        }
        public override void CopyValues( IRow sourceRow, IFogPartialRowBuffer targetRowBuffer )
        {
            if( CopierToPartialRowBuffer == null )
            {
                CopierToPartialRowBuffer = new RowCopierToPartialRowBuffer( FieldMapping );
            }
            CopierToPartialRowBuffer.CopyValues( sourceRow, targetRowBuffer );
        }

        #endregion
    }
}
