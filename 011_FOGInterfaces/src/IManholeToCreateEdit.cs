using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Represents a manhole to be created editable.
  /// </summary>
  public interface IManholeToCreateEdit
  {
    /// <summary>
    /// Sets the location.
    /// </summary>
    /// <value>
    /// The location.
    /// </value>
    IPoint Location { set; }
  }
}
