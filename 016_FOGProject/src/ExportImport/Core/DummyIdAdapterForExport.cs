/*
 * Id adapter that reads no id values. Each created id is a StringUniqueRowId with no Id set, both
 * read methods leave it as it is, and both filters are whatever GdbUtils.CreateQueryFilter
 * returns, unchanged.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class DummyIdAdapterForExport : IIdAdapterForExport
    {
        public IFogUniqueRowId CreateRowId()
        {
            // With Id left null, every id from this adapter equals every other one and prints as
            // an empty string.
            return new StringUniqueRowId();
        }

        public void ReadTargetIdValue(IRowBuffer row, IFogUniqueRowId rowId)
        {
        }

        public IQueryFilter CreateMainSearchFilter()
        {
            return GdbUtils.CreateQueryFilter();
        }

        public IQueryFilter CreateTargetIdIterationFilter()
        {
            return GdbUtils.CreateQueryFilter();
        }

        public void ReadSourceIdValue(IRowBuffer row, IFogUniqueRowId rowId)
        {
        }
    }
}
