using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Represents a pipe to be created editable.
  /// </summary>
  public interface IPipeToCreateEdit
  {
    /// <summary>
    /// Adds the segment.
    /// </summary>
    /// <param name="segment">The segment to be added.</param>
    void AddSegment(ISegment segment);

    /// <summary>
    /// Gets the segments count.
    /// </summary>
    /// <value>
    /// The segments count.
    /// </value>
    int SegmentsCount { get; }

    /// <summary>
    /// Removes the last segment. Used to make the changes of current edited feature undone.
    /// </summary>
    void RemoveLast();

    /// <summary>
    /// Gets a copy of the end point.
    /// </summary>
    /// <returns>End point copy.</returns>
    IPoint GetLastPointCopy();

    /// <summary>
    /// Changes the last point.
    /// </summary>
    /// <param name="toPoint">The point the last point will be changed to.</param>
    void ChangeLastPoint(IPoint toPoint);
  }
}
