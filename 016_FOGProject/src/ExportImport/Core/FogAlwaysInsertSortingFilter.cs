/*
 * Sorting filter that lets every row be inserted and none be updated. An export using it inserts
 * each row that passes the row filter and collects no rows for update.
 */
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class FogAlwaysInsertSortingFilter : IFogInsertUpdateSortingFilter
    {
        #region IFogInsertUpdateSortingFilter Members

        public bool CantUpdateEntity(IFogUniqueRowId id)
        {
            return true;
        }

        public bool CantInsertEntity(IFogUniqueRowId rowId)
        {
            return false;
        }

        #endregion
    }
}
