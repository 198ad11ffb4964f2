/*
 * Builds Voronoi cells for line segments inside an extent and returns, for each segment, its
 * cell's vertices as FortuneVector lists. Segment endpoints, taken with GetStartPointWithOffset
 * and GetEndPointWithOffset, are moved relative to the extent's centroid, scaled by MULTIPLIER and
 * passed through Round(0). A border rectangle is scaled the same way, and both go to
 * DiagramBuilder. The returned edges are mapped back to their segments by list position, chained
 * into ordered vertices, then divided by MULTIPLIER and moved back by the centroid. The caller's
 * Extent is shifted during the build and shifted back by the opposite amount before returning.
 */
using System.Collections.Generic;
using System.Linq;
using Thiessen.CoreGeometry;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.Core.Linear.AddAlgorithm;
using Thiessen.Core.Linear.Diagrams;

namespace Thiessen.Core.Linear
{
  public class VoronoiDiagramBuilderForLines
  {

    #region Fixed boundaries

    const double MULTIPLIER = 10;

    public static IDictionary<IThiessenSegment, IList<FortuneVector>> BuildDiagrams(IEnumerable<IThiessenSegment> segmentsEnumerable, Extent extent)
    {
      IDictionary<IThiessenSegment, IList<FortuneVector>> newDiagrams = new Dictionary<IThiessenSegment, IList<FortuneVector>>();

      // Null input or a degenerate extent gives an empty dictionary rather than an exception.
      if (segmentsEnumerable == null || extent == null || extent.IsDegenerated)
      {
        return newDiagrams;
      }

      var segments = segmentsEnumerable.ToList();

      if (segments.Count == 0)
      {
        return newDiagrams;
      }

      // Place centroid to origin
      FortuneVector centroid = extent.Centroid;

      IList<Line2D> shiftedFortuneVectors = ShiftVerticesAndExtentToCenter(segments, extent, centroid);

      // Built from the extent after ShiftVerticesAndExtentToCenter has shifted it, so it shares
      // the segments' coordinate frame.
      var borderPolygon = new Rectangle2D(extent.XMin, extent.YMin, extent.XMax - extent.XMin, extent.YMax - extent.YMin);
      borderPolygon.Scale(MULTIPLIER);
      borderPolygon.Round(0);

      // Build diagram by the simple-digital algorithm
      var diagramBuilder = new DiagramBuilder();

      IDictionary<Line2D, IList<SimpleLineEdge>> newEdges = diagramBuilder.Build(shiftedFortuneVectors, borderPolygon);

      // Unshift resultant boundaries

      var edgesBySegments = new Dictionary<IThiessenSegment, IList<SimpleLineEdge>>();
      for (int i = 0; i < segments.Count; i++)
      {
        // Depends on shiftedFortuneVectors keeping the same order as segments, and on Build
        // returning a key for every shifted line; a missing key throws KeyNotFoundException.
        edgesBySegments[segments[i]] = newEdges[shiftedFortuneVectors[i]];
      }

      var orderedPolygonEdgesConstructor = new OrderedPolygonEdgesConstructor();
      IDictionary<IThiessenSegment, IList<SimpleVector>> orderedSegmentsPolygonVertices = orderedPolygonEdgesConstructor.OrderVertices(edgesBySegments);

      // Reverses the shift made in ShiftVerticesAndExtentToCenter, so the caller's Extent ends
      // with its starting coordinates; these two calls must stay paired.
      extent.ShiftExtent(-centroid.X, -centroid.Y);
      IDictionary<IThiessenSegment, IList<FortuneVector>> newDiagramsUncasted = UnshiftVertices(orderedSegmentsPolygonVertices, centroid);

      // A lone segment that yields no cell gets the whole extent as its cell.
      if (newDiagramsUncasted.Count == 0 && segments.Count == 1)
      {
        CreateSinglePointDiagram(segments, extent, newDiagramsUncasted);
      }

      return newDiagramsUncasted;
    }

    private static void CreateSinglePointDiagram(IList<IThiessenSegment> segments, Extent extent, IDictionary<IThiessenSegment, IList<FortuneVector>> newDiagrams)
    {
      var line = segments[0];
      // Corners run from (XMin, YMin) to (XMax, YMin), (XMax, YMax) and (XMin, YMax), which is
      // counter-clockwise with Y pointing up.
      IList<FortuneVector> diagramPoints = new List<FortuneVector>
                                          {
                                             new FortuneVector(extent.XMin, extent.YMin),
                                             new FortuneVector(extent.XMax, extent.YMin),
                                             new FortuneVector(extent.XMax, extent.YMax),
                                             new FortuneVector(extent.XMin, extent.YMax)
                                          };

      newDiagrams.Add(line, diagramPoints);
    }

    private static IList<Line2D> ShiftVerticesAndExtentToCenter(IList<IThiessenSegment> originalLines, Extent extent, FortuneVector centroid)
    {
      var shiftedLines = new List<Line2D>();
      for (int i = 0; i < originalLines.Count; i++)
      {
        IThiessenSegment line = originalLines[i];
        IEnginePoint startPoint = line.GetStartPointWithOffset();
        IEnginePoint endPoint = line.GetEndPointWithOffset();
        // Subtracting the centroid brings coordinates near zero before scaling; for example, X =
        // 1012.5 with centroid X = 1000 becomes 12.5, then 125 after multiplying by MULTIPLIER.
        var shiftedLine = new Line2D(startPoint.X - centroid.X, startPoint.Y - centroid.Y, endPoint.X - centroid.X, endPoint.Y - centroid.Y);
        shiftedLine.Scale(MULTIPLIER);
        shiftedLine.Round(0);
        shiftedLines.Add(shiftedLine);
      }
      
      // Changes the Extent passed in by the caller; BuildDiagrams undoes this with the opposite
      // shift.
      extent.ShiftExtent(centroid.X, centroid.Y);

      return shiftedLines;
    }

    private static IDictionary<IThiessenSegment, IList<FortuneVector>> UnshiftVertices(IDictionary<IThiessenSegment, IList<SimpleVector>> diagrams, FortuneVector centroid)
    {
      var newDiagrams = new Dictionary<IThiessenSegment, IList<FortuneVector>>();

      foreach (var pair in diagrams)
      {
        IThiessenSegment source = pair.Key;
        IList<SimpleVector> value = pair.Value;
        var points = new List<FortuneVector>();
        for (int j = 0; j < value.Count; j++)
        {
          SimpleVector p = value[j];
          // Undoes the scaling and then the shift: p.X = 125 with centroid X = 1000 gives 125 / 10
          // + 1000 = 1012.5.
          var newPoint = new FortuneVector(p.X / MULTIPLIER + centroid.X, p.Y / MULTIPLIER + centroid.Y);
          points.Add(newPoint);
        }
        newDiagrams.Add(source, points);
      }

      return newDiagrams;
    }

    #endregion
  }
}
