/*
 * Renderer that equips the shared direction-line renderer with this extension's direction-line
 * symbol; each new renderer gets its own symbol instance from the constructor.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Customization.DirectionLine
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("aa72a282-54c6-4eb5-b26b-5c00e8d759a4")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Extension.Customization.DirectionLine.FogDirectionLineRendererWithDirectedSymbol")]
  public class FogDirectionLineRendererWithDirectedSymbol: Fog.Extension.Customization.DirectionLine.FogDirectionLineRendererWithDirectedSymbol
  {
    public FogDirectionLineRendererWithDirectedSymbol()
    {
      DirectedSymbol = new FogDirectionLineSymbol();
    }
  }
}
