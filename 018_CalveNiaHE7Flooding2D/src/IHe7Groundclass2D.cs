/*
 * Declares a ground class record with nullable ID and roughness value, and a parameter set that
 * holds such records in a typed dataset.
 */
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{
  internal interface IHe7Groundclass2D : IFogParameter
  {
    int? ClassID { get; set; }

    string Description { get; set; }

    double? ManningStricklerValue { get; set; }

  }
  internal interface IHe7Groundclass2DParameterSet : IFogParameterSet
  {
    IFogUniqueIdRowProviderDataset<IHe7Groundclass2D> Dataset { get; }
  }
}
