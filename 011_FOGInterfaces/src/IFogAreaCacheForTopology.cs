using System.Linq;

namespace FOG.Interfaces
{
    /// <summary>
    /// This interface is used for accelerating reading of large amounts
    /// of areas from topology classes. Topology class may not switch connection per read request
    /// so this class is used to reuse existing connection - and get some acceleration.
    /// This class is very strict, so there is no guarantee of caching.
    /// It is just possibility to get it.
    /// This cache will be invalidated on each edit session stop and start.
    /// It is necessary to cope with possible ArcGIS rebuild of topology classes on edit session stop.
    /// </summary>
    public interface IFogAreaCacheForTopology
    {
        /// <summary>
        /// Caches the area of a topology feature by class and OID.
        /// </summary>
        void AddArea(IFogTopologyFeatureClass topologyClass, int oid, double area);

        /// <summary>
        /// Returns null when nothing is cached, so callers must then compute the area themselves.
        /// </summary>
        double? GetArea(IFogTopologyFeatureClass topologyClass, int oid);
    }
}
