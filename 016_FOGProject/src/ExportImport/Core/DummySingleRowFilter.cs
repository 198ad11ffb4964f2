/*
 * Row filter that accepts every row; TableToTableCopyingStrategy.Validate installs it when no
 * RowFilter was set.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ExportImport.Core
{
    public class DummySingleRowFilter : IFogSingleRowFilter
    {
        #region IFogSingleRowFilter Members

        public bool IsCorrectRow( IRow sourceRow )
        {
            return true;
        }

        #endregion
    }
}
