/*
 * Exposes a dataset's element and ID field, plus two ArcGIS query-filter builders: one for valid
 * rows and one for all rows.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogAssignableDataset
    {
        IFogElement Element { get; }

        IFogField IdField { get; }

        IQueryFilter CreateAllValidQuery();
        
        IQueryFilter CreateQueryForAll();
    }
}
