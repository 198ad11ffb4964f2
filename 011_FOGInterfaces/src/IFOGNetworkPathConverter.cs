/*
 * Turns pipe, manhole and structure features into network path entries and makes copies of
 * existing entries; building a structure entry also takes its element. UpdateSystemIntegrity
 * receives whole lists of manholes and pipes together rather than single entries.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Responsible for converting IFeature to IFOGNetworkPathEntry
  /// </summary>
  public interface IFogNetworkPathConverter
  {
    IFogNetworkPathPipe CreatePipeEntry(IFeature pipeFeature);

    IFogNetworkPathManhole CreateManholeEntry(IFeature manholeFeature);

    IFogNetworkPathManhole CreateManholeEntryCopy(IFogNetworkPathManhole manholeEntry);

    IFogNetworkPathPipe CreatePipeEntryCopy(IFogNetworkPathPipe pipeEntry);

    IFogNetworkPathStructure CreateStructureEntry(IFeature structureFeature, IFogElement structureElement);

    IFogNetworkPathStructure CreateStructureEntryCopy(IFogNetworkPathStructure structureEntry);

    void UpdateSystemIntegrity(IList<IFogNetworkPathManhole> manholes, IList<IFogNetworkPathPipe> pipes);
  }
}
