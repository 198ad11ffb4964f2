/*
 * Disposable pool of ArcGIS query filters, where filters from RequestQueryFilter are handed back
 * through FreeQueryFilter.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IQueryFilterPool : IDisposable
    {
        IQueryFilter RequestQueryFilter(String fields, String query);
        void FreeQueryFilter(IQueryFilter filter);
    }
}
