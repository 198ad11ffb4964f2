using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Creates a disjoint catchment from geometry.
    /// </summary>
    public interface IFogDisjointCatchmentCreator
    {
        IFogStructure Structure { get; set; }

        bool AutoAssignCatchmentsAfterCreating { get; set; }

        void CreateDisjointCatchment(IGeometry geometry);

        /// <summary>
        /// Largest distance at which new areas are assigned automatically.
        /// </summary>
        double AutoAssignmentDistance { get; set; }
    }
}
