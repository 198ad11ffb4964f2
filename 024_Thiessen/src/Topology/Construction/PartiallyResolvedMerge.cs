/*
 * Holds the outcome of a partial merge: resolved result polygons and unresolved areas, both
 * created empty when the object is constructed.
 */
using Thiessen.CommonCore.Components;
using Thiessen.Definition;
using Thiessen.Topology.TopologyTools;

namespace Thiessen.Topology.Construction
{
    public class PartiallyResolvedMerge : IPartiallyResolvedMerge
    {

        public PartiallyResolvedMerge()
        {
            UnresolvedAreas = new ThiessenUnresolvedAreas();
            ResolvedPolygons = new ThiessenResultPolygonsCollection();
        }

        public IThiessenResultPolygonsCollection ResolvedPolygons { get; protected set; }

        public ThiessenUnresolvedAreas UnresolvedAreas { get; private set; }
    }

}
