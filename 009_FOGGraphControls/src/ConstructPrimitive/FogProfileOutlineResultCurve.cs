/*
 * Profile result curve that adds only a settable TopCurve flag. Its two constructors pass name,
 * caption, unit and an optional z-order straight to FogProfileResultCurveElement.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
  internal
      class FogProfileOutlineResultCurve : FogProfileResultCurveElement,
      FOG.Interfaces.IProfileOutlineCurve
  {
    #region Constructors
    public FogProfileOutlineResultCurve(string name, string caption, string unit)
      : base(name, caption, unit)
    {
    }

    public FogProfileOutlineResultCurve(string name, string caption, string unit, int zOrder)
      : base(name, caption, unit, zOrder)
    {
    }
    #endregion

    #region IProfileOutlineCurve Members

    public bool TopCurve
    {
      get;
      set;
    }
    #endregion
  }
}
