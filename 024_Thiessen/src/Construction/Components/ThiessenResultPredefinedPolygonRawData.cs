/*
 * A plain data holder pairing a predefined polygon's id with its engine polygon geometry.
 */
using Thiessen.CoreGeometry;

namespace Thiessen.Construction.Components
{
    internal class ThiessenResultPredefinedPolygonRawData : IThiessenResultPredefinedPolygonRawData
    {
        public int PolygonId { get; set; }
        public IEnginePolygon Polygon { get; set; }
    }
}
