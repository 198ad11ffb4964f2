/*
 * Direction-line symbol subclass registered under this extension's COM identity.
 */
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;

namespace Fog.HystemExtran.Extension.Customization.DirectionLine
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("aae47fe1-e256-4958-874a-0e7ea818920d")]
  [ProgId("Fog.HystemExtran.Extension.Customization.DirectionLine.FogDirectionLineSymbol")]
  [ComVisible(true)]
  public class FogDirectionLineSymbol: Fog.Extension.Customization.DirectionLine.FogDirectionLineSymbol
  {
    /// <summary>
    /// Creates this subclass rather than the base type and copies state through Assign, so a clone
    /// keeps this COM class.
    /// </summary>
    public override IClone Clone()
    {
      FogDirectionLineSymbol symbol = new FogDirectionLineSymbol();
      
      symbol.Assign(this);
      
      return symbol;
    }
  }
}
