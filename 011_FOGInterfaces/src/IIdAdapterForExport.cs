/*
 * Handles row IDs for export: creates a row ID object, fills it from a row buffer as either a
 * source or a target ID, and builds the main search filter and the target ID iteration filter.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IIdAdapterForExport
    {
        IFogUniqueRowId CreateRowId();
        void ReadTargetIdValue(IRowBuffer row, IFogUniqueRowId rowId);
        IQueryFilter CreateMainSearchFilter();
        IQueryFilter CreateTargetIdIterationFilter();

        void ReadSourceIdValue(IRowBuffer row, IFogUniqueRowId rowId);
    }
}
