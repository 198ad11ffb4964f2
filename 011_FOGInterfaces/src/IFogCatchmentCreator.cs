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

        /// <summary>
        /// Creates the catchment as an area of the given type.
        /// </summary>
        int CreateCatchment(IGeometry geometry, IFogRunoffSourceAreaType areaType, IFogAreaConstructionParameters parameters);

        /// <summary>
        /// Largest distance at which new areas are assigned automatically.
        /// </summary>
        double AutoAssignDistance { get; set; }
    }
}
