/*
 * Builds one Thiessen result polygon per input line ID. Segment representation points are gathered
 * twice: once in a flat list and once grouped by parent line. A Voronoi diagram is built over the
 * flat list inside a box that covers both the points and the boundary, and the merger then joins
 * each line's cells into node sets. Both fields are rebuilt at the start of every
 * MakeThiessenPolygons call and read by the later steps of that call, so they hold only the latest
 * call's data. With one line ID or none, the diagram is skipped and the boundary itself is
 * returned.
 */
namespace Thiessen.Construction {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Thiessen.Construction.Components;
    using Thiessen.Core.Classic.Diagrams;
    using Thiessen.Core.Classic.Fortune;
    using Thiessen.CoreGeometry;

    public class ThiessenPolygonsCollectionConstructor {
        private readonly VoronoiDiagramBuilder m_diagramBuilder = new VoronoiDiagramBuilder();
        private List<FortuneVector> m_allVectors;
        private Dictionary<string, ThiessenLineApproximationGeometries> m_inputVectorsById;


        public IThiessenResultPolygonRawDataCollection MakeThiessenPolygons(IThiessenLineCollection thiessenLineCollection, IThiessenBoundary boundary) {
            DeriveRepresentationPoints(thiessenLineCollection);
            // With one line ID, the whole boundary becomes that line's polygon. With none, the
            // loop below runs zero times and an empty collection comes back.
            if (m_inputVectorsById.Count <= 1) {
                return RegisterBoundaryAsResultForSingleInputLine(boundary);
            }
            return DoThiessenPolygons(boundary);
        }

        private IThiessenResultPolygonRawDataCollection RegisterBoundaryAsResultForSingleInputLine(IThiessenBoundary boundary) {
            var resultPolygons = new ThiessenResultPolygonRawDataCollection();
            foreach (string polygonId in m_inputVectorsById.Keys) {
                IThiessenResultPolygonRawData boundaryPolygon = boundary.ToRawData();
                // Parent IDs must parse as decimal ints. Any other string throws FormatException,
                // both here and at the same parse in MergePolygonsWithoutArcObjects.
                boundaryPolygon.PolygonId = int.Parse(polygonId);
                resultPolygons.Add(boundaryPolygon);
            }
            return resultPolygons;
        }

        private IThiessenResultPolygonRawDataCollection DoThiessenPolygons(IThiessenBoundary boundary) {
            // These are static settings on FortuneComputation, so assigning them here changes them
            // for every later Fortune computation in the process, not just this diagram.
            FortuneComputation.PRECISION = 1e-10;
            FortuneComputation.ROUNDING_PRECISION = 10;

            Extent boundaryExtent = boundary.CalculateExtent();
            // The builder receives the union of the site bounds and the boundary extent, enlarged
            // by CalculateModelExtent.
            Extent modelExtent = CalculateModelExtent(m_allVectors, boundaryExtent);
            var swatch = new Stopwatch();
            swatch.Start();
            VoronoiDiagramAreas allPolygons = m_diagramBuilder.BuildDiagrams(m_allVectors, modelExtent);
            swatch.Stop();

            var secondSwatch = new Stopwatch();
            try {
                secondSwatch.Start();
                IThiessenResultPolygonRawDataCollection polygonRawDataCollection = MergePolygonsWithoutArcObjects(allPolygons);
                return polygonRawDataCollection;
            } finally {
                secondSwatch.Stop();
            }
        }

        private IThiessenResultPolygonRawDataCollection MergePolygonsWithoutArcObjects(VoronoiDiagramAreas voronoiDiagramAreas) {
            // The merger gets the per-line point groups built by DeriveRepresentationPoints. Its
            // output is keyed by string IDs, which are parsed below into PolygonId.
            var polyMerger = new ThiessenPolygonCollectionMerger { ThiessenLineRepresentations = m_inputVectorsById.Values };
            ThiessenResultPolygonNodes polygonNodeSets = polyMerger.MergePolygonsWithoutArcObjects(voronoiDiagramAreas);
            var result = new ThiessenResultPolygonRawDataCollection();
            foreach (KeyValuePair<string, List<IList<FortuneVector>>> nodeSet in polygonNodeSets) {
                int polygonId = int.Parse(nodeSet.Key);
                result.Add(new ThiessenResultPolygonNodesRawData { PolygonId = polygonId, Nodes = nodeSet.Value });
            }
            return result;
        }

        private void DeriveRepresentationPoints(IThiessenLineCollection thiessenLineCollection) {
            m_allVectors = new List<FortuneVector>();
            m_inputVectorsById = new Dictionary<string, ThiessenLineApproximationGeometries>();
            foreach (IThiessenSegment segment in thiessenLineCollection.Segments) {
                ThiessenLineApproximationGeometries repVectors;
                // Segments that share a ParentID land in one group, created from the first segment
                // seen for that ID. The input does not have to be sorted by line.
                if (!m_inputVectorsById.TryGetValue(segment.ParentID, out repVectors)) {
                    repVectors = new ThiessenLineApproximationGeometries { ParentLineId = segment.ParentID };
                    m_inputVectorsById.Add(segment.ParentID, repVectors);
                }

                // Each point goes into the flat list that feeds the diagram and also into its
                // line's group under the segment's LocalID. Duplicates are not filtered here.
                foreach (FortuneVector representationPoint in segment.RepresentingPointsAsVectors) {
                    m_allVectors.Add(representationPoint);
                    repVectors.AddRepresentationPoint(segment.LocalID, representationPoint);
                }
            }
        }

        /// <summary>
        /// Starts from inverted bounds so the first point sets them; with no points, the envelope
        /// alone decides. Example: points with X from 2 to 8 and an envelope with X from 0 to 10
        /// give X bounds of 0 to 10, before Expand(1.1, 1.1) is applied.
        /// </summary>
        private static Extent CalculateModelExtent(IEnumerable<FortuneVector> points, Extent catchmentEnvelope) {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            foreach (FortuneVector point in points) {
                maxX = Math.Max(maxX, point.X);
                minX = Math.Min(minX, point.X);
                maxY = Math.Max(maxY, point.Y);
                minY = Math.Min(minY, point.Y);
            }

            minX = Math.Min(catchmentEnvelope.XMin, minX);
            maxX = Math.Max(maxX, catchmentEnvelope.XMax);
            minY = Math.Min(catchmentEnvelope.YMin, minY);
            maxY = Math.Max(catchmentEnvelope.YMax, maxY);
            var result = new Extent(minX, minY, maxX, maxY);
            result.Expand(1.1, 1.1);
            return result;
        }
    }
}
