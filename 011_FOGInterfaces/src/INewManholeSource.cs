namespace FOG.Interfaces
{
  /// <summary>
  /// Defines used properties of the new manhole interface to describe a manhole to be added to a network.
  /// </summary>
  public interface INewManholeSource
  {

    /// <summary>
    /// Describes the manhole to be created.
    /// </summary>
    IManholeToCreate ManholeToCreate { get; set; }

    /// <summary>
    /// The manhole to be used as a prototype to properly initialize the new manhole.
    /// </summary>
    IExistingManholeReference ManholePrototype { get; set; }
  }
}
