using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
    /// <summary>
    /// Builds an intersection feature class from a container class and an inner class.
    /// </summary>
    public interface IQuickIntersectionClassConstructor
    {
        QuickIntersectionAttributes AttributeJoiningPolicy { get; set; }

        IFeatureClass ContainerClass { get; set; }

        /// <summary>
        /// Overload that filters only the container class.
        /// </summary>
        IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter);

        IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter);

        IFeatureClass InnerClass { get; set; }

        QuickIntersectionOutputGeometry OutputGeometryType { get; set; }

        /// <summary>
        /// Used to report progress and to stop a long intersection run.
        /// </summary>
        ITrackCancel TrackCancel { get; set; }

        /// <summary>
        /// Intersects the container class with itself.
        /// </summary>
        IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter);

        /// <summary>
        /// OID must be of the original container class!
        /// </summary>
        String GetOidFieldName(IFeatureClass originalFeatureClass);

        /// <summary>
        /// Tolerance within which geometries count as coincident.
        /// </summary>
        double ClusterTolerance { get; set; }

        /// <summary>
        /// Puts all options back to their defaults.
        /// </summary>
        void ResetToDefault();
    }
}
