/*
 * Turns each tile's raw Thiessen results into engine polygons and passes them, as one collection,
 * to PolygonCollectionAggregator. PolygonCollectionConstructor builds node rings and clips them
 * against the tile boundary. Predefined polygons are only cloned and projected to the
 * constructor's output spatial reference. Records that share a PolygonId within one call are
 * merged into one polygon. Both properties must be set before any method is called;
 * ResetAggregation forwards to the aggregator's Reset.
 */
using System.Collections.Generic;
using Thiessen.CommonCore.Components;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;

namespace Thiessen.Construction
{
    /// <summary>
    /// Point lists of the merged cells of each line, keyed by the line's parent id.
    /// </summary>
    public class ThiessenResultPolygonNodes : Dictionary<string, List<IList<FortuneVector>>>
    {
    }

    /// <summary>
    /// Makes result polygons of the raw data of each tile (clipped to the tile, in the output
    /// spatial reference) and hands them to the collection aggregator.
    /// </summary>
    public class RawThiessenDataAggregator : IRawThiessenDataAggregator
    {
        public IThiessenPolygonCollectionAggregator PolygonCollectionAggregator { get; set; }

        public PolygonCollectionConstructor PolygonCollectionConstructor { get; set; }

        public void SetTolerance(double tolerance)
        {
            PolygonCollectionAggregator.Tolerance = tolerance;
        }

        public void ResetAggregation()
        {
            PolygonCollectionAggregator.Reset();
        }

        public void AppendRawData(IEnumerable<IThiessenResultPolygonRawData> rawData, IThiessenBoundary boundary)
        {
            // Each call builds a new collection, so merging by id here stays within this call's
            // raw data.
            var collection = new ThiessenResultPolygonsCollection();
            foreach (IThiessenResultPolygonRawData polygonData in rawData)
            {
                IEnginePolygon shape = CreatePolygon(polygonData, boundary);
                if (shape == null)
                {
                    continue;
                }

                IThiessenResultantPolygon existing = collection[polygonData.PolygonId];
                // When no entry exists for the id, or the entry is empty, a new polygon is added
                // for it instead.
                if (existing != null && !existing.IsEmpty)
                {
                    existing.Shape.AppendPolygon(shape);
                }
                else
                {
                    collection.Add(new ThiessenResultantPolygon(polygonData.PolygonId) { Shape = shape });
                }
            }

            PolygonCollectionAggregator.AppendCollection(collection);
        }

        private IEnginePolygon CreatePolygon(IThiessenResultPolygonRawData polygonData, IThiessenBoundary boundary)
        {
            // Predefined data is checked first, and the boundary is not applied to it.
            var predefined = polygonData as IThiessenResultPredefinedPolygonRawData;
            if (predefined != null)
            {
                if (predefined.Polygon == null || predefined.Polygon.IsEmpty)
                {
                    return null;
                }

                // The polygon is cloned so that projecting it does not change the source polygon.
                IEnginePolygon polygon = predefined.Polygon.CreateClone<IEnginePolygon>();
                polygon.Project(PolygonCollectionConstructor.OutputSpatialReference);
                return polygon;
            }

            var nodesData = polygonData as ThiessenResultPolygonNodesRawData;
            if (nodesData == null || nodesData.Nodes == null)
            {
                return null;
            }

            // The id is passed as invariant-culture text, so 42 becomes "42" on any system.
            IList<IEnginePolygon> parts = PolygonCollectionConstructor.CreatePolygonByPoints(
                nodesData.Nodes,
                boundary.BoundaryAsPolygon,
                nodesData.PolygonId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            IEnginePolygon result = null;
            // All parts are appended to the first one; an empty part list gives null, which
            // AppendRawData skips.
            foreach (IEnginePolygon part in parts)
            {
                if (result == null)
                {
                    result = part;
                }
                else
                {
                    result.AppendPolygon(part);
                }
            }

            return result;
        }
    }
}
