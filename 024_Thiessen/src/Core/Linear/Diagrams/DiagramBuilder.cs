/*
 * Produces the edges of a line-based Voronoi diagram limited to a rectangle, grouped by the input
 * line each edge borders. Build runs in a fixed order: every line is added to an
 * ExtendedVoronoiDiagram and FinalizeDiagram runs before conversion to SimpleLineEdge records.
 * Extent edges are then merged into that same list, and only afterwards are edges grouped by their
 * LeftData and RightData lines.
 */
using System.Collections.Generic;
using Thiessen.Core.Linear.AddAlgorithm;

namespace Thiessen.Core.Linear.Diagrams
{
    public class DiagramBuilder
    {
        public IDictionary<Line2D, IList<SimpleLineEdge>> Build(IList<Line2D> shiftedLines, Rectangle2D extentRectangle)
        {
            var diagram = CalculateDiagram(shiftedLines, extentRectangle);
            var edges = diagram.ConvertToSimpleEdges();
            var includer = new ExtentEdgesIncluder();
            includer.IncludeExtentEdges(edges, extentRectangle);
            return GroupEdgesByInputPoints(edges);
        }

        private static ExtendedVoronoiDiagram CalculateDiagram(IEnumerable<Line2D> lines, Rectangle2D extentRectangle)
        {
            var diagram = new ExtendedVoronoiDiagram(extentRectangle);
            foreach (var line in lines)
            {
                diagram.AddLine(line);
            }

            diagram.FinalizeDiagram();
            return diagram;
        }

        /// <summary>
        /// An edge bordering two lines goes into both lists. Ignored edges and null sides are
        /// skipped, so a line with no kept edges gets no key. Keys match by Line2D's own equality.
        /// </summary>
        private static IDictionary<Line2D, IList<SimpleLineEdge>> GroupEdgesByInputPoints(IList<SimpleLineEdge> edges)
        {
            var points = new Dictionary<Line2D, IList<SimpleLineEdge>>();
            foreach (var edge in edges)
            {
                if (!edge.Ignore)
                {
                    if (edge.LeftData != null && !points.ContainsKey(edge.LeftData))
                    {
                        points.Add(edge.LeftData, new List<SimpleLineEdge>());
                    }

                    if (edge.RightData != null && !points.ContainsKey(edge.RightData))
                    {
                        points.Add(edge.RightData, new List<SimpleLineEdge>());
                    }

                    if (edge.LeftData != null)
                    {
                        points[edge.LeftData].Add(edge);
                    }

                    if (edge.RightData != null)
                    {
                        points[edge.RightData].Add(edge);
                    }
                }
            }

            return points;
        }
    }
}
