/*
 * Descriptor of a result curve holding a name, caption, unit and z-order, all settable. The
 * shorter constructors chain to the four-argument one, filling a missing caption and unit with
 * empty strings and the z-order with 0.
 */
using FOG.Interfaces;

namespace FOG.GraphControls.ConstructPrimitive
{
  internal
      class FogResultCurveElement : IFOGBaseResultElement
  {
    #region Constructors

    public FogResultCurveElement(string name)
      : this(name, string.Empty, string.Empty, 0)
    {
    }

    public FogResultCurveElement(string name, string caption)
      : this(name, caption, string.Empty, 0)
    {
    }

    public FogResultCurveElement(string name, string caption, string unit)
      : this(name, caption, unit, 0)
    {
    }

    public FogResultCurveElement(string name, string caption, string unit, int zOrder)
    {
      Name = name;
      Caption = caption;
      Unit = unit;
      ZOrder = zOrder;
    }
    #endregion

    #region IFOGBaseResultElement Members

    public string Name
    {
      get;
      set;
    }

    public string Caption
    {
      get;
      set;
    }

    public string Unit
    {
      get;
      set;
    }

    public int ZOrder
    {
      get;
      set;
    }
    #endregion
  }
}
