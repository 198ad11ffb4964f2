/*
 * Copies a source row's values through copiers built lazily from FieldMapping, and hands each
 * copier this strategy's Projector. Each copier is created on its first call and reused after
 * that.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ExportImport.Core.Copying
{
    public class FogSimpleRowCopyingStrategy : FogRowCopyingStrategy
    {
        public FogSimpleRowCopyingStrategy()
        {
            // Starts with a projector that projects geometry into the target feature class.
            // Callers may replace it, but only before the first copy, because each copier takes
            // the projector when it is created.
            Projector = new FogSimpleGeometryProjector();
        }
        #region IFogRowCopyingStrategy Members

        public IFieldMappingWithConverters FieldMapping { get; set; }
        public IFogGeometryProjector Projector { get; set; }
        private RowCopierToRow CopierToRow { get; set; }
        private RowCopierToPartialRowBuffer CopierToPartialRowBuffer { get; set; }

        public override void CopyValues( IRow sourceRow, IRowBuffer targetRowBuffer )
        {
            if( CopierToRow == null )
            {
                // Built once, with FieldMapping and Projector as they are at this moment; later
                // changes to either property do not reach this copier.
                CopierToRow = new RowCopierToRow( FieldMapping )
                {
                    Projector = this.Projector,
                };
            }
            CopierToRow.CopyValues( sourceRow, targetRowBuffer );
        }
        public override void CopyValues( IRow sourceRow, IFogPartialRowBuffer targetRow )
        {
            if( CopierToPartialRowBuffer == null )
            {
                CopierToPartialRowBuffer = new RowCopierToPartialRowBuffer( FieldMapping )
                {
                    Projector = this.Projector,
                };
            }
            CopierToPartialRowBuffer.CopyValues( sourceRow, targetRow );
        }

        #endregion
    }
}
