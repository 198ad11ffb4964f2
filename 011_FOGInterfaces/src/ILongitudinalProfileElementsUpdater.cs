/*
 * Updates longitudinal profile objects from geodatabase features, keeping the current project and
 * the node and pipe elements as settable state. It also rebuilds the manhole-pipe system and the
 * crossing pipe system, and creates new profile datasets.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  public interface ILongitudinalProfileElementsUpdater : IFogNetworkPathConverter
  {
    ICalveNia CurrentProject { get; set; }

    IFogElement NodeElement { get; set; }

    IFogElement PipeElement { get; set; }

    bool UpdatePipeObject(IPipeObject pipeObject, IFeature feature);

    bool UpdateManholeObject(IManholeObject manholeObject, IFeature feature);

    void UpdateManholeAndPipeSystem(IManholeArray manholes, IPipeArray pipes);

    /// <summary>
    /// Unlike the pipe and manhole updates, a structure update takes its element as an argument and
    /// returns nothing.
    /// </summary>
    void UpdateStructureObject(IStructureObject structureObject, IFeature feature, IFogElement structureElement);

    /// <summary>
    /// Builds a crossing pipe object from a source object, its polyline and the point where it
    /// intersects the profile.
    /// </summary>
    ICrossingPipeObject CreateCrossingPipeObject(IFogObject inputPipeObject, IPolyline pipeLine, IPoint intersectionPoint);

    void UpdateCrossingPipeSystem(ILongitudinalProfileDataset profileDataset);

    ILongitudinalProfileDataset CreateNewProfileDataset();
  }
}
