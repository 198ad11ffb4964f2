using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Moves the connection points of a parent feature to the parent's geometry.
    /// </summary>
    public interface IConnectionPointGeometrySynchronizer
    {
        void MoveConnectionPoint(IFeature parentFeature);

        IBatchConnectionPointGeometrySynchronizer CreateBatchOperation();
    }
}
