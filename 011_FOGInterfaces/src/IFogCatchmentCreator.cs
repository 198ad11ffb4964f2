using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Creates a catchment from geometry and returns its OID.
    /// </summary>
    public interface IFogCatchmentCreator
    {
        bool AutoAssignCatchmentsAfterCreating { get; set; }

        int CreateCatchment(IGeometry geometry, IFogAreaConstructionParameters parameters);
    }
}
