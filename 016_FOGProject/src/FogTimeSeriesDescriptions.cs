/*
 * Keeps an ordered list of time series descriptions plus a selection index. The AddDescription
 * overloads either store a given description or build one from its parts, and each returns the
 * instance it stored.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
  public class FogTimeSeriesDescriptions : IFogTimeSeriesDescriptions
  {
    private List<IFogTimeSeriesDescription> m_descriptions = new List<IFogTimeSeriesDescription>();
    public FogTimeSeriesDescriptions()
    {
      // A value of -1 means nothing is selected, so SelectedDescription returns null.
      CurrentIndex = -1;
    }

    public IFogTimeSeriesDescription AddDescription(IFogTimeSeriesDescription description)
    {
      m_descriptions.Add(description);
      return description;
    }

    public IFogTimeSeriesDescription AddDescription(int detailedType, BaseTimeSeriesType generalType, string objectClassName, string longAliasName, string shortAliasName)
    {
      var description = new FogTimeSeriesDescription(detailedType, generalType, objectClassName, longAliasName, shortAliasName);
      m_descriptions.Add(description);
      return description;
    }

    public IFogTimeSeriesDescription AddDescription(int detailedType, int generalType, string objectClassName, string longAliasName, string shortAliasName)
    {
      var description = new FogTimeSeriesDescription(detailedType, generalType, objectClassName, longAliasName, shortAliasName);
      m_descriptions.Add(description);
      return description;
    }

    /// <summary>
    /// Gives plain positional access in insertion order.
    /// </summary>
    public IFogTimeSeriesDescription this[int index]
    {
      get { return m_descriptions[index]; }
    }

    public int Count
    {
      get { return m_descriptions.Count; }
    }

    public int CurrentIndex { get; set; }
    
    /// <summary>
    /// Any negative index gives null. An index at or past Count is not checked here, so the list
    /// indexer throws.
    /// </summary>
    public IFogTimeSeriesDescription SelectedDescription
    {
      get { return CurrentIndex < 0 ? null : m_descriptions[CurrentIndex]; }
    }
  }
}
