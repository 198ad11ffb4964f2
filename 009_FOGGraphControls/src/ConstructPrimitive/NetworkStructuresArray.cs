/*
 * A list of network path structures that can report their combined vertical extent.
 * GetElementVerticalExtent skips entries that are not IStructureObject or that report no extent.
 * It starts from the first extent found, replaces the result with each UnionWith, and returns null
 * when none qualify.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
  #region Usings

  using System.Collections.Generic;
  using FOG.Interfaces;

  #endregion

  internal class NetworkStructuresArray : List<IFogNetworkPathStructure>, IStructureArray, IFogNetworkPathStructureArray
  {
    #region Public methods

    #region Public properties
    private IEnumerable<IFogNetworkPathStructure> Structures
    {
      get { return this; }
    }

    public IDomain1D GetElementVerticalExtent()
    {
      IDomain1D result = null;
      foreach (var networkStructure in Structures)
      {
        if (!(networkStructure is IStructureObject))
        {
          continue;
        }
        var elevationArea =
            ((IStructureObject)networkStructure).GetElementVerticalExtent();
        if (elevationArea == null)
        {
          continue;
        }
        if (result == null)
        {
          result = elevationArea;
        }
        else
        {
          result = result.UnionWith(elevationArea);
        }
      }
      return result;
    }
    #endregion
    #endregion
  }
}
