/*
 * Declares a segment class record with nullable ID and overflow height, and a parameter set
 * holding such records in a dataset.
 */
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{
  internal interface IHe7Segmentclass2D : IFogParameter
  {
    int? ClassID { get; set; }

    string Description { get; set; }

    double? OverflowHeight { get; set; }

  }
  internal interface IHe7Segmentclass2DParameterSet : IFogParameterSet
  {
    IFogUniqueIdRowProviderDataset<IHe7Segmentclass2D> Dataset { get; }
  }
}
