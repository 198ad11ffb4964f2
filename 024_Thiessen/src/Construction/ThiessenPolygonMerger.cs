/*
 * Joins Voronoi diagram areas one at a time into a single polygon made of rings, then exports each
 * ring as a list of points. Every area becomes a ring of edges between consecutive distinct
 * points. The first ring is added as is. Each later ring is unioned with the most recently added
 * ring when they intersect, and is otherwise added as a new ring. Problems are recorded as flags
 * on the area's own error object.
 */
using System.Collections.Generic;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Construction
{
    internal class ThiessenPolygonMerger
    {
        #region Private Fields
        /// <summary>
        /// Builds up across every AppendDiagramArea call on this instance, so one instance is used
        /// per merged result.
        /// </summary>
        private readonly IThiessenPolygon m_mergedPolygon = new ThiessenPolygon();
        #endregion
        #region Public Methods

        public void AppendDiagramArea(VoronoiDiagramArea diagramArea)
        {
            // Areas without points are skipped without setting any error flag.
            if (diagramArea.PointCount == 0)
            {
                return;
            }
            
            AppendDiagramAreaWithMerge(diagramArea);
        }

        private void AppendDiagramAreaWithMerge(VoronoiDiagramArea diagramArea)
        {
            // One or two points cannot enclose an area, so the area is flagged as flattened and
            // skipped.
            if (diagramArea.PointCount <= 2)
            {
                diagramArea.Errors.SomePolygonsWereFlattened = true;
                return;
            }

            IThiessenRing newRing = new ThiessenRing();
            // The loop runs one step past the last index so the final edge closes back to point 0.
            // Points A, B, C, D give edges AB, BC, CD, DA, and if D equals A the edge DA is left
            // out.
            for (int i = 1; i <= diagramArea.PointCount; i++)
            {
                FortuneVector prevPoint = diagramArea[i - 1];
                FortuneVector curPoint = i == diagramArea.PointCount ? diagramArea[0] : diagramArea[i];
                if (curPoint.X != prevPoint.X || curPoint.Y != prevPoint.Y)
                {
                    var newEdge = new ThiessenPolygonEdge
                    {
                        Start = prevPoint,
                        End = curPoint
                    };
                    newRing.AddEdge(newEdge);
                }
            }
            // The first valid area starts the polygon with no intersection test.
            if (m_mergedPolygon.LastRing == null)
            {
                m_mergedPolygon.AddRing(newRing);
                return;
            }

            IList<IList<IIntersectionPolygonEdge>> intersections = m_mergedPolygon.LastRing.Intersection(newRing);
            // Each new ring is tested only against the last ring. Exactly one non-empty
            // intersection group leads to a plain union.
            if (intersections.Count == 1 && intersections[0].Count > 0)
            {
                m_mergedPolygon.LastRing.UnionByIntersection(newRing, intersections[0]);
            }
            else if (intersections.Count > 1)
            {
                // With several intersection groups the area is flagged, and only the first group
                // is used for the union.
                diagramArea.Errors.SomePolygonsHadSeveralIntersections = true;
                m_mergedPolygon.LastRing.UnionByIntersection(newRing, intersections[0]);
            }
            else
            {
                // No groups, or a single empty group, ends up here: the area is flagged and its
                // ring is kept as a separate ring.
                diagramArea.Errors.SomePolygonsHadNoIntersections = true;
                m_mergedPolygon.AddRing(newRing);
            }
        }

        public IList<IList<FortuneVector>> MergeResult()
        {
            var thiessenMergedPolygons = new List<IList<FortuneVector>>();
            if (m_mergedPolygon == null || m_mergedPolygon.RingCount == 0)
            {
                return thiessenMergedPolygons;
            }
            // The first edge adds its start and every edge adds its end, so edges AB, BC, CA give
            // A, B, C, A. A ring without edges is left out.
            foreach(IThiessenRing ring in m_mergedPolygon)
            {
                var resultPointsList = new List<FortuneVector>();
                foreach (IThiessenPolygonEdge edge in ring.Lines)
                {
                    if (resultPointsList.Count == 0)
                    {
                        resultPointsList.Add(edge.Start);
                    }
                    resultPointsList.Add(edge.End);
                }
                if (resultPointsList.Count > 0)
                {
                    thiessenMergedPolygons.Add(resultPointsList);
                }    
                
            }
            
            return thiessenMergedPolygons;

        }

        #endregion

    }
}
