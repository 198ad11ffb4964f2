using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Defines used properties of the new network path source interface to describe a network path (combination of manhole and pipes) to be added to a network.
  /// </summary>
  public interface INewNetworkPathSource
  {

    /// <summary>
    /// Describes the manholes to be created. Each reference in the list is specific for its pipe of <see cref="INewNetworkPathSource.PipeGeometries"/> list with the same index.
    /// </summary>
    IList<IManholeToCreate> Manholes { get; set; }

    /// <summary>
    /// Describes the pipes to be created. Each manhole of <see cref="INewNetworkPathSource.Manholes"/> list with the same index specifies either its 'from' or 'to' manhole.
    /// </summary>
    IList<IPolyline> PipeGeometries { get; set; }

    /// <summary>
    /// The manhole to be used as a prototype to properly initialize all new manholes.
    /// </summary>
    IExistingManholeReference ManholePrototype { get; set; }
  }
}
