using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Represents a manhole to be created.
  /// </summary>
  public interface IManholeToCreate
  {
    /// <summary>
    /// Gets the location.
    /// </summary>
    /// <value>
    /// The location.
    /// </value>
    IPoint Location { get; }
  }
}
