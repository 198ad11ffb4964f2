/*
 * Holds the type codes, the object class name and two alias names of one kind of time series.
 * Every constructor chains down to the two-argument one, so each instance starts flagged for the
 * time series viewer.
 */
using FOG.Interfaces;

namespace FOG.Project
{
  public class FogTimeSeriesDescription:IFogTimeSeriesDescription
  {
    /// <summary>
    /// This overload only casts the general type to int.
    /// </summary>
    public FogTimeSeriesDescription(int detailedType, BaseTimeSeriesType generalType, string objectClassName, string longAliasName, string shortAliasName):
    this(detailedType, (int) generalType, objectClassName, longAliasName, shortAliasName)
    { }
    public FogTimeSeriesDescription(int detailedType, int generalType, string objectClassName, string longAliasName, string shortAliasName):
    this(detailedType, generalType)
    {
      ObjectClassName = objectClassName;
      LongAliasName = longAliasName;
      ShortAliasName = shortAliasName;
    }

  /// <summary>
  /// When used alone, this constructor leaves the class name and both aliases null.
  /// </summary>
  public FogTimeSeriesDescription(int detailedType, int generalType)
    {
      GeneralType = generalType;
      DetailedType = detailedType;
      UseForTimeSeriesViewer = true;
    }

    public int DetailedType {get;set;}
    public int GeneralType { get; set; }
    public string ObjectClassName { get; set; }
    public string ShortAliasName { get; set; }
    public string LongAliasName { get; set; }
    public bool UseForTimeSeriesViewer { get; set; }
  }
}
