/*
 * Turns an ExtendedVoronoiDiagram into a flat list of SimpleLineEdge. Each diagram edge is first
 * tagged with the index and Line2D of every source line it belongs to, and then its left/right
 * data is oriented. Only then are edges flattened, because ConvertToEdge copies LeftLine,
 * RightLine and their ids at conversion time. A straight edge yields one SimpleLineEdge; a
 * parabolic edge yields one per piece of its line approximation.
 */
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Linear.AddAlgorithm;
using Point2D=Thiessen.Core.Linear.AddAlgorithm.Point2D;

namespace Thiessen.Core.Linear.Diagrams
{
    internal class SimpleEdgesConverter
    {
        public IList<SimpleLineEdge> ConvertToVoronoiEdges(ExtendedVoronoiDiagram extendedDiagram, IList<Line2D> sourceLines)
        {
            // sourceLines must hold at least SourceLinesCount entries, indexed the same way as the
            // diagram's source lines.
            for (int lineNo = 0; lineNo < extendedDiagram.SourceLinesCount; lineNo++)
            {
                var edges = extendedDiagram.GetEdgesForLine(lineNo);
                foreach (var edge in edges)
                {
                    edge.AddLineId(lineNo, sourceLines[lineNo]);
                }
            }
            foreach (var edge in extendedDiagram.GetAllEdges())
            {
                edge.SetCorrectOrientationToRightLeftData();
            }

            return extendedDiagram.GetAllEdges().SelectMany(edge => ConvertToEdges(edge)).ToList();
        }

        private IEnumerable<SimpleLineEdge> ConvertToEdges(Edge edge)
        {
            if (edge.IsSegment())
            {
                var segment = (Line2D)edge.Position;
                SimpleLineEdge edge1 = ConvertToEdge(edge, segment.Start, segment.End);
                return new [] {edge1};
            }

            if (edge.IsParabola())
            {
                var parabola = (Parabola2D)edge.Position;

                Point2D[] lineApproximation = parabola.ApproximateWithLines();

                // An approximation of n points gives n-1 chained pieces. For example, 5 points
                // make 4 edges, each ending where the next starts, and all carry the same left and
                // right data.
                var edges = new SimpleLineEdge[lineApproximation.Length - 1];
                for (int i = 1; i < lineApproximation.Length; ++i)
                {
                    var start = lineApproximation[i - 1];
                    var end = lineApproximation[i];
                    edges[i - 1] = ConvertToEdge(edge, start, end);
                }

                return edges;
            }

            // An edge that is neither a segment nor a parabola adds nothing to the result.
            return new SimpleLineEdge[0];
        }

        private SimpleLineEdge ConvertToEdge(Edge edge, Point2D start, Point2D end)
        {
            var simpleEdge = new SimpleLineEdge()
            {
                VVertexA = ConvertToVector(start),
                VVertexB = ConvertToVector(end), 
                LeftData = edge.LeftLine,
                LeftId = edge.LeftLineId,
                RightData = edge.RightLine,
                RightId = edge.RightLineId
            };
            return simpleEdge;
        }

        private SimpleVector ConvertToVector(Point2D point)
        {
            var simpleVector = new SimpleVector(point.X, point.Y);
            return simpleVector;
        }
    }
}
