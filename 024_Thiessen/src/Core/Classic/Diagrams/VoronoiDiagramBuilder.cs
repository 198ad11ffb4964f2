/*
 * Builds clipped Voronoi areas for a set of sites inside a rectangular extent. BuildDiagrams moves
 * the sites and the extent so the extent's centroid sits at the origin. It then runs
 * FortuneComputation through the validated path up to six times, and once more without validation
 * if all of those fail. Each run clips the edges to the extent and groups them by site. The groups
 * are converted to areas, and the areas, the extent and the sites are then shifted back. The
 * fields m_points, m_extent and m_centroid carry this state between the private steps, so those
 * steps only make sense inside one BuildDiagrams call. The extent passed in is shifted in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
    public class VoronoiDiagramBuilder
    {
        private const int MAX_DIAGRAM_CALCULATION_ATTEMPTS = 5;

        private Extent m_extent;
        private IList<FortuneVector> m_points;
        private FortuneVector m_centroid;

        public VoronoiDiagramAreas BuildDiagrams(IList<FortuneVector> points, Extent extent)
        {
            var result = new VoronoiDiagramAreas();

            // Empty input, a null extent or a degenerated extent yields an empty
            // VoronoiDiagramAreas rather than an exception.
            if (points == null || points.Count == 0 || extent == null || extent.IsDegenerated)
            {
                return result;
            }

            m_centroid = extent.Centroid;
            // New FortuneVector instances are built from the inputs; the in-place shifts below act
            // on these instances, not on the caller's list.
            m_points = new List<FortuneVector>(points.Select(p => new FortuneVector(p)));
            m_extent = extent;

            // The points and the extent are shifted together so both use the same frame, and
            // CreateUnshiftedDiagramAreas undoes both shifts.
            ShiftVerticesAndExtentToCenter();

            var voronoiEdgesByPoint = CreateVoronoiEdgesByInputPointsWithErrorRepairing();

            return CreateUnshiftedDiagramAreas(voronoiEdgesByPoint);
        }

        private IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> CreateVoronoiEdgesByInputPointsWithErrorRepairing()
        {
            var calculationAttempt = 0;
            // The counter starts at 0 and the check is <=, so up to six validated attempts run
            // (counter 0 through 5) before the unvalidated fallback.
            while (calculationAttempt <= MAX_DIAGRAM_CALCULATION_ATTEMPTS)
            {
                calculationAttempt++;
                try
                {
                    return CreateVoronoiEdgesByInputPointsWithValidation(m_points, m_extent);
                }
                catch (InvalidVoronoiGraphException)
                {
                    continue;
                }
            }

            // This is reached only after every validated attempt threw, so the result may hold
            // cells with too few edges or with unbounded edges.
            return CreateVoronoiEdgesByInputPointsWithoutValidation(m_points, m_extent);
        }

        private VoronoiDiagramAreas CreateUnshiftedDiagramAreas(IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges)
        {
            var builder = new DiagramFromEdgesConverter();
            var newDiagramAreas = builder.ConvertToDiagrams(roundedEdges);
            newDiagramAreas.Validate();

            // Passing the negated centroid reverses the earlier ShiftExtent call, so the area
            // owners can be checked against the extent in its original position.
            m_extent.ShiftExtent(-m_centroid.X, -m_centroid.Y);
            newDiagramAreas = newDiagramAreas.CreateTranslatedDiagram(m_centroid);

            // The owner of each area must lie inside the restored extent; if one does not, a plain
            // Exception is thrown.
            if (newDiagramAreas.Any(diagramArea => !m_extent.ContainsPoint(diagramArea.Owner)))
            {
                throw new Exception("Erroneous shift in diagrams");
            }

            // The sites are restored after the areas, so CreateSinglePointDiagram below works with
            // the lone site and the extent in original coordinates.
            foreach (FortuneVector point in m_points)
            {
                point.Add(m_centroid);
            }

            // With a single site, no edge names that site, so the converter yields no area; the
            // whole extent rectangle becomes its area instead.
            if (newDiagramAreas.Count == 0 && m_points.Count == 1)
            {
                newDiagramAreas.AddDiagram(CreateSinglePointDiagram(m_points, m_extent));
            }

            return newDiagramAreas;
        }

        private IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> CreateVoronoiEdgesByInputPointsWithValidation(IList<FortuneVector> points, Extent extent)
        {
            // Validation runs twice: once on the raw graph before clipping, and again on the
            // grouped edges after clipping, when unbounded edges are no longer allowed.
            var fortuneComputation = new FortuneComputation();
            var voronoiGraph = fortuneComputation.ComputeVoronoiGraph(points);
            ValidateNewVoronoiGraph(points, voronoiGraph);
            var clipper = new VoronoiDiagramClipper();
            clipper.ClipEdgesByExtent(voronoiGraph, extent);
            var result = GroupEdgesByInputPoints(voronoiGraph);
            ValidateCompletelyConstructedEdges(points, result, voronoiGraph);
            return result;
        }

        private IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> CreateVoronoiEdgesByInputPointsWithoutValidation(IList<FortuneVector> points, Extent extent)
        {
            var fortuneComputation = new FortuneComputation();
            var voronoiGraph = fortuneComputation.ComputeVoronoiGraph(points);
            var clipper = new VoronoiDiagramClipper();
            clipper.ClipEdgesByExtent(voronoiGraph, extent);
            return GroupEdgesByInputPoints(voronoiGraph);
        }

        private void ValidateNewVoronoiGraph(IList<FortuneVector> points, VoronoiGraph voronoiGraph)
        {
            var roundedEdges = GroupEdgesByInputPoints(voronoiGraph);
            ValidateEdges(points, roundedEdges, voronoiGraph);
        }

        private void ValidateEdges(IList<FortuneVector> points, IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges, VoronoiGraph voronoiGraph)
        {
            if (roundedEdges.Count != points.Count)
            {
                points.First(p => !roundedEdges.ContainsKey(p));
            }

            // A site with fewer than three edges passes only if at least one of them is partly
            // infinite and not ignored. For example, a site with two finite edges fails, while a
            // site with one finite edge and one partly infinite edge passes.
            var missingLine = roundedEdges.Keys
                .FirstOrDefault(p => roundedEdges[p].Count < 3 &&
                    roundedEdges[p].All(e => e.NeedIgnore || !e.IsPartlyInfinite));

            if (missingLine == null)
            {
                return;
            }

            throw new InvalidVoronoiGraphException(
                    string.Format("Too few edges were created for point ({0}; {1})", missingLine.X, missingLine.Y));
        }

        /// <summary>
        /// Together with ValidateEdges, passing means every grouped site has at least three edges
        /// and none of them is partly infinite. A short cell that ValidateEdges excused because of
        /// an open edge is rejected here by the infinite-edge check.
        /// </summary>
        private void ValidateCompletelyConstructedEdges(IList<FortuneVector> points, IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges, VoronoiGraph voronoiGraph)
        {
            ValidateEdges(points, roundedEdges, voronoiGraph);

            var missingLine = roundedEdges.Keys.FirstOrDefault(p => roundedEdges[p].Any(e => !e.NeedIgnore && e.IsPartlyInfinite));
            if (missingLine == null)
            {
                return;
            }

            throw new InvalidVoronoiGraphException(
                    string.Format("Infinite edge(s) were found for point ({0}; {1})", missingLine.X, missingLine.Y));
        }

        private static VoronoiDiagramArea CreateSinglePointDiagram(IList<FortuneVector> points, Extent extent)
        {
            // The corners run (XMin,YMin), (XMax,YMin), (XMax,YMax), (XMin,YMax), tracing the
            // outline of the extent.
            var point = points[0];
            IList<FortuneVector> extentPoints = new List<FortuneVector>
            {
                new FortuneVector(extent.XMin, extent.YMin),
                new FortuneVector(extent.XMax, extent.YMin),
                new FortuneVector(extent.XMax, extent.YMax),
                new FortuneVector(extent.XMin, extent.YMax)
            };

            var result = new VoronoiDiagramArea { Owner = point };
            result.AddPoints(extentPoints);
            return result;
        }

        private void ShiftVerticesAndExtentToCenter()
        {
            // Example: with centroid (100, 50), a site at (130, 40) becomes (30, -10).
            for (var i = 0; i < m_points.Count; i++)
            {
                var point = m_points[i];
                point.SetValues(point.X - m_centroid.X, point.Y - m_centroid.Y);
            }

            m_extent.ShiftExtent(m_centroid.X, m_centroid.Y);
        }

        /// <summary>
        /// Each non-ignored edge is listed under both its left and its right site. A null side is
        /// skipped, as on the boundary edges the clipper adds with only RightData set. Sites that
        /// lie on no edge get no key.
        /// </summary>
        private static IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> GroupEdgesByInputPoints(VoronoiGraph voronoiGraph)
        {
            var result = new Dictionary<FortuneVector, IList<FortuneVoronoiEdge>>();

            foreach (var edge in voronoiGraph.Edges)
            {
                if (edge.NeedIgnore)
                {
                    continue;
                }

                if (edge.LeftData != null && !result.ContainsKey(edge.LeftData))
                {
                    result.Add(edge.LeftData, new List<FortuneVoronoiEdge>());
                }

                if (edge.RightData != null && !result.ContainsKey(edge.RightData))
                {
                    result.Add(edge.RightData, new List<FortuneVoronoiEdge>());
                }

                if (edge.LeftData != null)
                {
                    result[edge.LeftData].Add(edge);
                }

                if (edge.RightData != null)
                {
                    result[edge.RightData].Add(edge);
                }
            }

            return result;
        }
    }
}
