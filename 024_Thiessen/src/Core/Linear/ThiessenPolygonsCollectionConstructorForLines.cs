/*
 * Builds one output polygon per input line ID from per-segment Voronoi cells clipped to a
 * boundary. MakeThiessenPolygons counts distinct ParentID values; with at most one, it returns the
 * boundary itself. Otherwise it computes a model extent from the segments and the projected
 * boundary, builds a vertex list per segment, and turns each list into a polygon in
 * CalculationSpatialReference. Each polygon is clipped by the boundary, projected to
 * OutputSpatialReference, and merged with the others sharing its ParentID. Both spatial reference
 * properties are used only on the multi-line path.
 */
namespace Thiessen.Core.Linear
{	
	using System.Collections.Generic;
    using System.Linq;
    using CoreGeometry;
    using Core.Classic.Diagrams;
    using Construction.Components;
    using Utilities;

    public class ThiessenPolygonsCollectionConstructorForLines
	{
		#region Properties

		/// <summary>
		/// Reference in which Voronoi vertices are interpreted and the boundary clip is performed.
		/// </summary>
		public IEngineSpatialReference CalculationSpatialReference { get; set; }

		/// <summary>
		/// Reference the clipped cells are projected into before they are grouped by line.
		/// </summary>
		public IEngineSpatialReference OutputSpatialReference { get; set; }

        #endregion

        #region Methods

        public IThiessenResultPolygonsCollection MakeThiessenPolygons(ThiessenLineCollection thiessenLineCollection, IEnginePolygon boundaryPolygon)
        {
            // Counts distinct parent line IDs, not segments, so one line split into many segments
            // still takes the single-line path.
            var linesCount = new HashSet<string>(thiessenLineCollection.Segments.Select(segment => segment.ParentID));

            // With zero or one ID there is nothing to partition, and the boundary is the whole
            // answer.
            if (linesCount.Count <= 1)
            {
                return RegisterBoundaryAsResultForSingleInputLine(thiessenLineCollection, boundaryPolygon);
            }

            return DoThiessenPolygons(thiessenLineCollection, boundaryPolygon);
        }

        private IThiessenResultPolygonsCollection RegisterBoundaryAsResultForSingleInputLine(
            ThiessenLineCollection thiessenLineCollection, IEnginePolygon boundaryPolygon)
        {
            var result = new Thiessen.CommonCore.Components.ThiessenResultPolygonsCollection();
            // With no segments the result stays empty; otherwise ParentID must parse as an int or
            // int.Parse throws.
            var singleSegment = thiessenLineCollection.Segments.FirstOrDefault();
            if (singleSegment != null)
            {
                result.Add(new Thiessen.CommonCore.Components.ThiessenResultantPolygon(int.Parse(singleSegment.ParentID)) { Shape = boundaryPolygon });
            }

            return result;
        }

        private static Extent CalculateModelExtent(IThiessenLineCollection thiessenLineCollection,
            Extent catchmentEnvelope)
        {
            var minimalXmin = double.MaxValue;
            var minimalYMin = double.MaxValue;
            var maximalXmax = double.MinValue;
            var maximalYMax = double.MinValue;

            // Starting from the extreme double values lets the first segment set the bounds. With
            // no segments only the envelope's bounds remain after the Min/Max calls below.
            foreach (var thiessenLine in thiessenLineCollection.Segments)
            {
                var segmentExtent = thiessenLine.GetExtent();
                maximalXmax = System.Math.Max(maximalXmax, segmentExtent.XMax);
                minimalXmin = System.Math.Min(minimalXmin, segmentExtent.XMin);
                maximalYMax = System.Math.Max(maximalYMax, segmentExtent.YMax);
                minimalYMin = System.Math.Min(minimalYMin, segmentExtent.YMin);
            }

            minimalXmin = System.Math.Min(catchmentEnvelope.XMin, minimalXmin);
            maximalXmax = System.Math.Max(maximalXmax, catchmentEnvelope.XMax);

            minimalYMin = System.Math.Min(catchmentEnvelope.YMin, minimalYMin);
            maximalYMax = System.Math.Max(catchmentEnvelope.YMax, maximalYMax);

            var modelExtent = new Extent(minimalXmin, minimalYMin, maximalXmax, maximalYMax);

            // The combined extent is expanded with factors 1.1 before the diagram is built in it.
            modelExtent.Expand(1.1, 1.1);
            return modelExtent;
        }

        private static void JoinPolygonsByConnectionPoints(IThiessenResultPolygonsCollection polygonCollection, Dictionary<string, List<IEnginePolygon>> polygons)
        {
            foreach (var idAvdThiessenPolygons in polygons)
            {
                var currentPolygonsCollection = idAvdThiessenPolygons.Value;

                // Join result polygons to one
                if (currentPolygonsCollection != null)
                {
                    // The first polygon of each list becomes the accumulator and every later one
                    // is appended into it, so that first polygon is modified and becomes the
                    // Shape. Lists are created only when a polygon is added, so none is empty
                    // here.
                    var joinedPolygon = currentPolygonsCollection.Aggregate<IEnginePolygon, IEnginePolygon>(null, (p1, p2) =>
                    {
                        if (p1 == null)
                        {
                            return p2;
                        }
                        p1.AppendPolygon(p2);
                        return p1;
                    });

                    polygonCollection.Add(new Thiessen.CommonCore.Components.ThiessenResultantPolygon(int.Parse(idAvdThiessenPolygons.Key)) { Shape = joinedPolygon });
                }
            }
        }

        private IThiessenResultPolygonsCollection DoThiessenPolygons(ThiessenLineCollection thiessenLineCollection, IEnginePolygon boundaryPolygon)
        {
            var polygonCollection = new Thiessen.CommonCore.Components.ThiessenResultPolygonsCollection();
            // Working on clones leaves the caller's boundary unsimplified and in its own spatial
            // reference.
            var boundaryPolygonCopy = boundaryPolygon.CreateClone<IEnginePolygon>();
            
            boundaryPolygonCopy.Simplify();
            var simplifiedBondaryCopy = boundaryPolygonCopy.CreateClone<IEnginePolygon>();
            // The extent is computed in the calculation reference, and clipping below uses the
            // same projected simplified copy.
            simplifiedBondaryCopy.Project(CalculationSpatialReference);

            var modelExtent = CalculateModelExtent(thiessenLineCollection, simplifiedBondaryCopy.ShapeExtent);
            // Yields an ordered vertex list for each segment, in calculation coordinates.
            var voronoiDiagramsBySegments = VoronoiDiagramBuilderForLines.BuildDiagrams(thiessenLineCollection.Segments, modelExtent);

            // For each of the voronoi diagram, feel the segments of the diagram.
            // Construct polygon group (several polygons form one pair of points)
            // Iterate for every input line and their paired 2 points
            // Join separate polygon if its line presents several polygons or several ouput polygons
            var unjoinablePolygonCollectionsForEachLine = CollectUnjoinablePolygonCollectionsForEachLine(simplifiedBondaryCopy, voronoiDiagramsBySegments);

            // Join several polygons to one polygon by one input feature (input line with two separate points)
            JoinPolygonsByConnectionPoints(polygonCollection, unjoinablePolygonCollectionsForEachLine);

            return polygonCollection;
        }

        private Dictionary<string, List<IEnginePolygon>> CollectUnjoinablePolygonCollectionsForEachLine(
            IEnginePolygon boundaryPolygonCopy,
            IDictionary<IThiessenSegment, IList<Core.Classic.Fortune.FortuneVector>> voronoiDiagramsBySegments)
        {
            var unjoinablePolygonCollectionsForEachLine = new Dictionary<string, List<IEnginePolygon>>();

            // Analyze data and construct polygons
            foreach (var voronoiDiagramsLine in voronoiDiagramsBySegments)
            {
                var spatialEngine = EngineGeometryFactory.Default;

                // Id of current thessen line
                var lineId = voronoiDiagramsLine.Key.ParentID;

                // Coordinates of voronoi diagram for current input thessen line
                var coordinatesOfPolygons = voronoiDiagramsLine.Value;

                // Geometry of voronoi polygons
                var resultPointsList = new List<IEnginePoint>();

                // Generate and project vertices of polygons for current input thessen line
                for (var i = 0; i < coordinatesOfPolygons.Count; i++)
                {
                    var sPoint = coordinatesOfPolygons[i];
                    // Vertices are wrapped as points in CalculationSpatialReference, the reference
                    // the diagram was computed in.
                    var point = spatialEngine.CreatePoint(sPoint.X, sPoint.Y, CalculationSpatialReference);
                    resultPointsList.Add(point);
                }

                if (resultPointsList.Count > 0)
                {
                    // Closes the ring by repeating the first point unless the first and last
                    // points already match by ArePointsEqual.
                    if (!ThiessenConstructionUtilties.ArePointsEqual(resultPointsList[0], resultPointsList[resultPointsList.Count - 1]))
                    {
                        resultPointsList.Add(resultPointsList[0]);
                    }
                }

                // Create polygon from projected points
                var resultPolygon = spatialEngine.CreatePolygon(resultPointsList);

                // Remove empty polygons
                if (!resultPolygon.IsEmpty)
                {
                    // Clip by boundary externally
                    resultPolygon.Simplify();
                    // Clipping happens before reprojection, while the cell and the boundary copy
                    // share CalculationSpatialReference.
                    resultPolygon.ClipBy(boundaryPolygonCopy);

                    // Cells lying wholly outside the boundary become empty after the clip and are
                    // dropped here.
                    if (!resultPolygon.IsEmpty)
                    {
                        resultPolygon.Project(OutputSpatialReference);
                        resultPolygon.Simplify();

                        // Join several polygons to one polygon in cases input line created as several polylines
                        if (!unjoinablePolygonCollectionsForEachLine.ContainsKey(lineId))
                        {
                            unjoinablePolygonCollectionsForEachLine.Add(lineId, new List<IEnginePolygon>());
                        }

                        unjoinablePolygonCollectionsForEachLine[lineId].Add(resultPolygon);
                    }
                }
            
            }

            return unjoinablePolygonCollectionsForEachLine;
        }

        #endregion
    }
}
