/*
 * Defines stores of results along pipes. One keeps a single value per pipe feature name, added as
 * text, a number or a pair of numbers. Another keeps several values per feature, keyed by distance
 * along the pipe. A third only toggles pipe filling.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  public interface IFOGPipeCurveResultElement : IFOGBaseResultElement
  {
    IFOGBaseResultValue this[string featureName] { get; }
    IFOGBaseResultValue GetResultValue(string featureName);
    int Count { get; }
    bool Clear();

    IFOGBaseResultValue AddResultValue(string featureName, string valueResult);
    IFOGBaseResultValue AddResultValue(string featureName, double valueResult);
    IFOGBaseResultValue AddResultValue(string featureName, double value1Result, double value2Result);
    void SetPredefinedMinAndMax(double min, double max);
  }

  public interface IFOGPipeFillingCurveResultElement
  {
    bool FillPipe { get; set; }
  }

  public interface IFOGPipeMultivalueCurveResultElement : IFOGBaseResultElement
  {
    /// <summary>
    /// The indexer returns distance and value pairs for one feature. GetDistances lists that
    /// feature's distances, and GetResultValue takes a feature name with a distance.
    /// </summary>
    IList<KeyValuePair<double, IFOGBaseResultValue>> this[string featureName] { get; }
    IFOGBaseResultValue GetResultValue(string featureName, double distance);
    int GetCountForFeature(string featureName);
		IList<double> GetDistances(string featureName);
    int Count { get; }
    bool Clear();

    IFOGBaseResultValue AddResultValue(string featureName, string valueResult, double distance);
    IFOGBaseResultValue AddResultValue(string featureName, double valueResult, double distance);
    void SetPredefinedMinAndMax(double min, double max);
  }
}
