using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{
  /// <summary>
  /// Declares a parameter set with one member: a typed dataset of model generator records.
  /// </summary>
  internal interface IHe7ModelGeneratorParameterSet : IFogParameterSet
  {
    IFogUniqueIdRowProviderDataset<IHe7ModelGeneratorParameters> Dataset { get; }
  }
}
