/*
 * Stores one numeric result value per manhole feature name, read through the indexer or
 * GetResultValue. Minimum and maximum can be preset.
 */
namespace FOG.Interfaces
{
  public interface IFOGManholeCurveResultElement : IFOGBaseResultElement
  {
    IFOGBaseResultValue this[string featureName] { get; }
    IFOGBaseResultValue GetResultValue(string featureName);
    int Count { get; }
    bool Clear();

    IFOGBaseResultValue AddResultValue(string featureName, double valueResult);
    void SetPredefinedMinAndMax(double min, double max);
  }
}
