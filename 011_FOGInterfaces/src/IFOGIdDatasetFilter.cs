/*
 * Extends the dataset filter to build geodatabase query filters from string ids, singly or for a
 * sequence.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGIdDatasetFilter.
  /// </summary>
  public interface IFogIdDatasetFilter : IFogDatasetFilter
  {
    IQueryFilter CreateFilterForSingleDatasetItem(string id);
  	
    IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids);
  }
}
