/*
 * A parameter set whose rows come from a unique-id row provider dataset typed by the row provider
 * T.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGIndependentParameterSet.
  /// </summary>
  public interface IFogIndependentParameterSet<T> : IFogParameterSet where T: IFogRowProvider
  {
    IFogUniqueIdRowProviderDataset<T> Dataset { get; }
  }
}
