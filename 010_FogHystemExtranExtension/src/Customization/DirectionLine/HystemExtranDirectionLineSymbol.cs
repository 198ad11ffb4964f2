/*
 * Line symbol that draws a base line symbol, then a single arrow marker pointing along the line,
 * placed at its center or at one end. Draw uses the device context and transformation held by the
 * base class. ShowArrowAtCenter adds to the inherited state and is carried through Load/Save,
 * Assign, Clone, IsEqual and Serialize/Deserialize. All of these must handle it consistently.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using FogHeInterfaces;
using FOG.Common;

namespace Fog.HystemExtran.Extension.Customization.DirectionLine
{
  [Guid("7e9d1817-5322-40ea-b00f-7d93fe9c3eb8")]
  [ProgId("Fog.HystemExtran.Extension.Customization.DirectionLine.HystemExtranDirectionLineSymbol")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class HystemExtranDirectionLineSymbol: Fog.Extension.Customization.DirectionLine.FogDirectionLineSymbol, IHystemExtranDirectionLineSymbol
  {
    public override void Draw(IGeometry Geometry)
    {
      // Any exception while drawing is caught and ignored, so the draw reports no error.
      try
      {
        ((ISymbol) m_baseSymbol).SetupDC(m_hDC, m_transformation);
        ((ISymbol) m_baseSymbol).Draw(Geometry);
        ((ISymbol) m_baseSymbol).ResetDC();
        
        // Only curve geometries get an arrow; any other geometry shows just the base line.
        if (Geometry is ICurve)
        {
          ICurve curv = (ICurve) Geometry;
          // The parameter is a fraction of the curve length because asRatio is true: 0.5 places
          // the arrow at the center, otherwise 1 (end) for from-to and 0 (start) for the reverse.
          double param = ShowArrowAtCenter ? 0.5d : FromToDirection ? 1d : 0d;
          curv.QueryPoint(esriSegmentExtension.esriNoExtension, param, true, m_outPoint);
          double tangentlength = 1.0d;
          ILine line = new LineClass();
          // A unit-length tangent at the same parameter; only its angle is used.
          curv.QueryTangent(esriSegmentExtension.esriNoExtension, param, true, tangentlength, line);
          double angle = CommonUtils.ConvertRadiansToDegrees(line.Angle);

          // The reverse direction flips the arrow, for example a 30° tangent gives a 210° arrow.
          if (! FromToDirection)
            angle += 180d;

          ArrowSymbol.Angle = angle;
          ((ISymbol) ArrowSymbol).SetupDC(m_hDC, m_transformation);
          ((ISymbol) ArrowSymbol).Draw(m_outPoint);
          ((ISymbol) ArrowSymbol).ResetDC();
        }
      }
      catch
      { }
    }

    public bool ShowArrowAtCenter
    {
      get;
      set;
    }

    public override void Load(IVariantStream Stream)
    {
      base.Load(Stream);
      // Reads the flag after the base state, in the same order Save writes it.
      ShowArrowAtCenter = (bool) Stream.Read();
    }

    public override void Save(IVariantStream Stream)
    {
      base.Save(Stream);
      Stream.Write(ShowArrowAtCenter);
    }

    public override void Assign(IClone src)
    {
      // Copies nothing when src is another type or when this symbol has no BaseSymbol.
      if ((src is HystemExtranDirectionLineSymbol) && (BaseSymbol != null))
      {
        base.Assign(src);
        ShowArrowAtCenter = ((HystemExtranDirectionLineSymbol) src).ShowArrowAtCenter;
      }
    }

    public override IClone Clone()
    {
      // Because of the BaseSymbol check in Assign, the fresh instance receives state only if its
      // constructor leaves BaseSymbol set.
      IClone clone = new HystemExtranDirectionLineSymbol();
      clone.Assign(this);

      return clone;
    }

    public override bool IsEqual(IClone other)
    {
      // Any other type, including the base symbol class, compares unequal.
      if (other is HystemExtranDirectionLineSymbol)
      {
        HystemExtranDirectionLineSymbol otherSymbol = (HystemExtranDirectionLineSymbol) other;

        return
          base.IsEqual(other)
            && otherSymbol.ShowArrowAtCenter == ShowArrowAtCenter;
      }

      return false;
    }

    public override bool IsIdentical(IClone other)
    {
      // Reference equality, so two equal copies are not identical.
      return this == other;
    }

    /// <summary>
    /// Reads the flags by index, so they must remain the first two values written by Serialize;
    /// the arrow and base symbols are objects of their own, found by name.
    /// </summary>
    public override void Deserialize(IXMLSerializeData data)
    {
      FromToDirection = data.GetBoolean(0);
      ShowArrowAtCenter = data.GetBoolean(1);
      ArrowSymbol = (IMarkerSymbol) data.GetObject(data.Find("ArrowSymbol"), "", "");
      m_baseSymbol = (ILineSymbol) data.GetObject(data.Find("BaseSymbol"), "", "");
    }

    public override void Serialize(IXMLSerializeData data)
    {
      data.AddBoolean("DirectionFromTo", FromToDirection);
      data.AddBoolean("ShowArrowAtCenter", ShowArrowAtCenter);
      data.AddObject("ArrowSymbol", ArrowSymbol);
      data.AddObject("BaseSymbol", m_baseSymbol);
    }
  }
}
