/*
 * Wraps one engine polygon shape under a fixed oid; a null or empty shape counts as empty, and
 * Union appends another topology polygon's geometry into the existing shape, so Shape has to be
 * set before Union is called.
 */
using Thiessen.CoreGeometry;
using Thiessen.Topology;

namespace Thiessen.CommonCore.Components
{
    public class ThiessenResultantPolygon : IThiessenResultantPolygon
    {
        public ThiessenResultantPolygon(int oid)
        {
            Oid = oid;
        }

        public int Oid { get; private set; }

        public IEnginePolygon Shape { get; set; }

        public bool IsEmpty
        {
            get { return Shape == null || Shape.IsEmpty; }
        }

        public void Union(ISimpleTopologyPolygon polygon)
        {
            Shape.AppendPolygon(polygon.Geometry);
        }
    }
}
