/*
 * Holds one Voronoi cell as an ordered, mutable list of FortuneVector vertices, tied to the site
 * it belongs to through Owner. Vertices can be appended, prepended or added in bulk, read by index
 * or enumeration, and taken out all at once with DetachAllPoints. Each area also carries a
 * VoronoiDiagramAreaErrors instance whose boolean flags record problems met while building the
 * polygon; flags from several areas can be combined with Merge.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
  /// <summary>
  ///     Represents polygon in fortune
  /// </summary>
  public class VoronoiDiagramArea
  {
    /// <summary>
    /// Vertex order is the order of the Add and AddPointToStart calls; nothing here sorts or
    /// removes duplicates.
    /// </summary>
    readonly List<FortuneVector> m_diagramPoints = new List<FortuneVector>();

    public VoronoiDiagramArea()
    {
      Errors = new VoronoiDiagramAreaErrors();
    }

    public FortuneVector Owner { get; set; }

    public void AddPoint(FortuneVector diagramPoint)
    {
      m_diagramPoints.Add(diagramPoint);
    }

    public void AddPointToStart(FortuneVector diagramPoint)
    {
      // Inserting at index 0 shifts every existing vertex, so each call costs time proportional to
      // the current count.
      m_diagramPoints.Insert(0, diagramPoint);
    }

    public void AddPoints(IEnumerable<FortuneVector> diagramPoints)
    {
      m_diagramPoints.AddRange(diagramPoints);
    }

    /// <summary>
    ///     Diagram points
    /// </summary>
    public IEnumerable<FortuneVector> DiagramPoints
    {
      // Returns the backing list itself, so adding points while a caller is enumerating it makes
      // that enumeration throw.
      get { return m_diagramPoints; }
    }

    public void Validate()
    {
      int count = m_diagramPoints.Count;
    }

    /// <summary>
    ///     Just getter
    /// </summary>
    public int PointCount
    {
      get { return m_diagramPoints.Count; }
    }

    public FortuneVector this[int index]
    {
      get { return m_diagramPoints[index]; }
    }

    public List<FortuneVector> DetachAllPoints()
    {
      // Copies the points before clearing, so the caller owns the returned list and this area is
      // left empty.
      var allPoints = new List<FortuneVector>(m_diagramPoints);
      m_diagramPoints.Clear();
      return allPoints;
    }
    
    /// <summary>
    ///     Container for different error flags, as such validity checks
    /// </summary>
    public VoronoiDiagramAreaErrors Errors { get; set; }
  }

  /// <summary>
  ///     Container for flags that represent errors in construction of polygon
  /// </summary>
  public class VoronoiDiagramAreaErrors
  {
    public VoronoiDiagramAreaErrors()
    {
    }
    
    /// <summary>
    /// Copies all four flags, so later changes to the copy do not touch the prototype.
    /// </summary>
    public VoronoiDiagramAreaErrors(VoronoiDiagramAreaErrors prototype)
    {
      IsConstructedWithError = prototype.IsConstructedWithError;
      SomePolygonsWereFlattened = prototype.SomePolygonsWereFlattened;
      SomePolygonsHadNoIntersections = prototype.SomePolygonsHadNoIntersections;
      SomePolygonsHadSeveralIntersections = prototype.SomePolygonsHadSeveralIntersections;
    }

    /// <summary>
    ///     Overall flag
    /// </summary>
    public bool IsConstructedWithError { get; set; }

    public bool SomePolygonsWereFlattened { get; set; }

    public bool SomePolygonsHadSeveralIntersections { get; set; }

    public bool SomePolygonsHadNoIntersections { get; set; }

    public void Merge(VoronoiDiagramAreaErrors errors)
    {
      // Uses OR, so merging can only set flags and never clears one that is already true.
      IsConstructedWithError |= errors.IsConstructedWithError;
      SomePolygonsWereFlattened |= errors.SomePolygonsWereFlattened;
      SomePolygonsHadNoIntersections |= errors.SomePolygonsHadNoIntersections;
      SomePolygonsHadSeveralIntersections |= errors.SomePolygonsHadSeveralIntersections;
    }
  }
}
