/*
 * Holds the ordered result values of one profile curve, on top of the name, caption, unit and
 * z-order kept by the base element. Values are appended through AddBaseResultValue and read back
 * by index, with null for an out-of-range index. GetMinAndMax summarises them, returning either a
 * range fixed by SetPredefinedMinAndMax or one found by scanning the values. Every constructor
 * runs Initialize, so Items is set after construction and no fixed range is present.
 */
using System;
using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.GraphControls.ConstructPrimitive
{
  internal
      class FogProfileResultCurveElement : FogResultCurveElement, IFogProfileCurveResultElement
  {
    #region Constructors

    public FogProfileResultCurveElement(string name)
      : base(name)
    {
      Initialize();
    }

    public FogProfileResultCurveElement(string name, string caption)
      : base(name, caption)
    {
      Initialize();
    }

    public FogProfileResultCurveElement(string name, string caption, string unit)
      : base(name, caption, unit)
    {
      Initialize();
    }

    public FogProfileResultCurveElement(string name, string caption, string unit, int zOrder)
      : base(name, caption, unit, zOrder)
    {
      Initialize();
    }

    private void Initialize()
    {
      Items = new List<IFOGBaseResultValue>();
      MinValue = null;
      MaxValue = null;
    }

    public IList<IFOGBaseResultValue> Items
    {
      get;
      private set;
    }

    #endregion

    #region IIndexed<BaseResultElement> Members

    public IFOGBaseResultValue this[int index]
    {
      get
      {
        return GetElement(index);
      }
    }

    #endregion

    #region Public properties
    public IFOGBaseResultValue GetElement(int index)
    {
      if (index < 0 || index >= Count)
      {
        return null;
      }
      return Items[index];
    }

    private double? MinValue
    {
      get;
      set;
    }

    private double? MaxValue
    {
      get;
      set;
    }

    public void SetPredefinedMinAndMax(double min, double max)
    {
      MinValue = min;
      MaxValue = max;
    }

    /// <summary>
    /// The fixed range is used only when both bounds are set, which SetPredefinedMinAndMax does
    /// together. Otherwise only IFOGDoubleResultContent values count: the pair's key is the lowest
    /// and its value the highest, so 4, 2, 9 give (2, 9). With no such values the pair stays
    /// (double.MaxValue, double.MinValue).
    /// </summary>
    public KeyValuePair<double, double> GetMinAndMax()
    {
      if (MinValue.HasValue && MaxValue.HasValue)
      {
        return new KeyValuePair<double, double>(MinValue.Value, MaxValue.Value);
      }

      double maxVal = double.MaxValue;
      double minVal = double.MinValue;
      if (Items == null)
      {
        return new KeyValuePair<double, double>(maxVal, minVal);
      }

      foreach (var result in Items)
      {
        if (!(result.Content is IFOGDoubleResultContent))
        {
          continue;
        }
        double currVal = ((IFOGDoubleResultContent)result.Content).Value;
        if (currVal < maxVal)
        {
          maxVal = currVal;
        }
        if (currVal > minVal)
        {
          minVal = currVal;
        }
      }

      return new KeyValuePair<double, double>(maxVal, minVal);
    }

    public int Count
    {
      get
      {
        return Items.Count;
      }
    }

    /// <summary>
    /// Returns true once the list is emptied. Any exception from Clear is caught and reported as
    /// false.
    /// </summary>
    public virtual bool Clear()
    {
      bool result = false;
      try
      {
        Items.Clear();
        result = true;
      }
      catch (Exception)
      {
      }
      return result;
    }

    #endregion

    #region IEnumerable<ProfileResultCurve>

    /// <summary>
    /// Wraps the address and content in a new FOGBaseResultValue, appends it at the end, and
    /// returns it to the caller.
    /// </summary>
    public IFOGBaseResultValue AddBaseResultValue(IFOGBaseResultAddress address, IFOGBaseResultContent content)
    {
      IFOGBaseResultValue profileResultItem = new FOGBaseResultValue();
      profileResultItem.Address = address;
      profileResultItem.Content = content;
      Items.Add(profileResultItem);
      return profileResultItem;
    }
    #endregion
  }
}
