/*
 * Abstract base for row copying strategies: each derived class supplies both overloads, one
 * filling a geodatabase row buffer and one filling a partial row buffer.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ExportImport.Core.Copying
{
    public abstract class FogRowCopyingStrategy : IFogRowCopyingStrategy
    {
        #region IFogRowCopyingStrategy Members

        public abstract void CopyValues( IRow sourceRow, IRowBuffer targetRowBuffer );

        public abstract void CopyValues( IRow sourceRow, IFogPartialRowBuffer targetRow );

        #endregion
    }
}
