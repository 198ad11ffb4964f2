/*
 * Property page that binds the shared direction-line renderer page to this extension's renderer.
 * RendererClassID returns that renderer class's GUID in braced "B" format, and CreateRenderer
 * builds a new instance of the same class. Both members must name the same type.
 */
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Customization.DirectionLine
{
  [Guid("f5ca0d04-ef22-4f14-a311-2c7b2b103358")]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.DirectionLine.FogDirectionLineRendererPropertyPage")]
  [ComVisible(true)]
  public sealed class FogDirectionLineRendererPropertyPage: Fog.Extension.Customization.DirectionLine.FogDirectionLineRendererPropertyPage
  {
    public override UID RendererClassID
    {
      get
      {
        return new UIDClass
        {
          Value = typeof(FogDirectionLineRendererWithDirectedSymbol).GUID.ToString("B")
        };
      }
    }

    protected override IFOGDirectionLineRenderer CreateRenderer()
    {
      return new FogDirectionLineRendererWithDirectedSymbol();
    }
  }
}
