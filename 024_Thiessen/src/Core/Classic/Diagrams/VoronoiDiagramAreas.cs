/*
 * Collects Voronoi cells in a dictionary keyed by the FortuneVector site that owns each cell,
 * using FortuneVector's own equality for lookups. Cells are added through AddDiagram and read back
 * by owner, by enumeration, or through TryGetByOwner when a missing owner must not throw.
 * CreateTranslatedDiagram builds a second collection whose vertices are offset by a delta, copying
 * each cell's error flags. Enumeration follows the dictionary's value order, which is not the
 * order in which cells were added.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
  /// <summary>
  ///     Geometry that represents voronoi diagram
  /// </summary>
  public class VoronoiDiagramAreas : IEnumerable<VoronoiDiagramArea>
  {
    readonly IDictionary<FortuneVector, VoronoiDiagramArea> m_diagramsByOwner = new Dictionary<FortuneVector, VoronoiDiagramArea>();

    /// <summary>
    ///     Diagram count
    /// </summary>
    public int Count
    {
      get
      {
        return m_diagramsByOwner.Count;
      }
    }

    public void AddDiagram(VoronoiDiagramArea diagramArea)
    {
      // Dictionary.Add throws if another area already has an equal Owner, or if Owner is null.
      m_diagramsByOwner.Add(diagramArea.Owner, diagramArea);
    }

    /// <summary>
    ///     Returns BY owner
    /// </summary>
    /// <param name="owner">Site event</param>
    /// <returns>Fortune polygon that owns by that site event</returns>
    public VoronoiDiagramArea this[FortuneVector owner]
    {
      get
      {
        lock (m_diagramsByOwner)
        {
          // Throws KeyNotFoundException when no area has this owner; TryGetByOwner returns null
          // instead.
          return m_diagramsByOwner[owner];
        }
      }
    }

    public VoronoiDiagramArea TryGetByOwner(FortuneVector owner)
    {
      VoronoiDiagramArea value;
      m_diagramsByOwner.TryGetValue(owner, out value);

      return value;
    }

    /// <summary>
    ///     Returns translated diagram
    /// </summary>
    /// <param name="dXy">Delta X and Y</param>
    /// <returns>Translated polygons</returns>
    internal VoronoiDiagramAreas CreateTranslatedDiagram(FortuneVector dXy)
    {
      var translatedDiagram = new VoronoiDiagramAreas();

      foreach (VoronoiDiagramArea element in m_diagramsByOwner.Values)
      {
        // The translated area reuses this same Owner instance rather than a copy, so both
        // collections share it.
        element.Owner.Add(dXy);
        var translateElement = new VoronoiDiagramArea { Owner = element.Owner, Errors = new VoronoiDiagramAreaErrors(element.Errors) };
        foreach (FortuneVector textPoint in element.DiagramPoints)
        {
          // Each vertex is rebuilt as a new vector; for example, (3, 4) with dXy (10, -2) becomes
          // (13, 2).
          translateElement.AddPoint(new FortuneVector(textPoint.X + dXy.X, textPoint.Y + dXy.Y));
        }
        translatedDiagram.AddDiagram(translateElement);
      }

      return translatedDiagram;
    }

    public void Validate()
    {
      foreach (VoronoiDiagramArea diagram in m_diagramsByOwner.Values)
      {
        diagram.Validate();
      }
    }

    #region IEnumerable<VoronoiDiagramArea> Members

    public IEnumerator<VoronoiDiagramArea> GetEnumerator()
    {
      return m_diagramsByOwner.Values.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion

    public bool ContainsOwner(FortuneVector ownerCandidate)
    {
      lock(m_diagramsByOwner)
      {
        return m_diagramsByOwner.ContainsKey(ownerCandidate);
      }
    }
  }
}
