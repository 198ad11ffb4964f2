/*
 * Spatial index over topology rings, the generic simple index used unchanged.
 */
using Thiessen.Utilities;

namespace Thiessen.Topology
{
    public class SimplePolygonSpatialIndex : ThiessenSimpleSpatialIndex<ISimpleTopologyRing> { }
}
