using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Collects parent features and moves their connection points together on Apply.
    /// </summary>
    public interface IBatchConnectionPointGeometrySynchronizer
    {
        void Add(IFeature parentFeature);

        void Apply();
    }
}
