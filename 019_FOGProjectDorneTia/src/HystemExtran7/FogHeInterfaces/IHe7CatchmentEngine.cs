using ESRI.ArcGIS.Geometry;

namespace FogHeInterfaces
{
    /// <summary>
    /// The HystemExtran 7 catchment engine's own jobs: rain gauges for the pipes, a new housing
    /// estate on the selected catchments, a sanitary site (point source) at a point, green areas
    /// filling the catchments and site areas divided on catchment borders.
    /// </summary>
    public interface IHe7CatchmentEngine
    {
        void AssignRaingauges();

        void CreateNewHousingEstate();

        void CreateSanitarySite(IPoint point);

        void FillCatchmentsWithArea();

        void DivideSiteAreasOnCatchmentBorder();
    }
}
