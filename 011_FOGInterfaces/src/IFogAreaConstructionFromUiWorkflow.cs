using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Eventual helper class for initial user defined construction of areas (grids or catchments).
    /// </summary>
    public interface IFogAreaConstructionFromUiWorkflow
    {
        /// <summary>
        /// Check CanCreateArea before calling CreateNewAreaFromUi.
        /// </summary>
        bool CanCreateArea { get; }

        void CreateNewAreaFromUi(IGeometry geometry);
    }
}
