/*
 * Result-layer property page whose only change is the preset-data layer factory. The factory
 * returns this extension's COM-registered DynamicPresetDataResultLayer, so new layers carry this
 * extension's class.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Customization.DynamicLayer
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.DynamicLayer.DynamicResultLayerPropertyPage")]
  [Guid("16d7d88f-61f7-4be2-8dff-b2a530b30269")]
  [ComVisible(true)]
  public class DynamicResultLayerPropertyPage: Fog.Extension.Customization.DynamicLayer.DynamicResultLayerPropertyPage
  {
    protected override IDynamicResultLayer CreateDynamicPresetDataResultLayer()
    {
      return new DynamicPresetDataResultLayer();
    }
  }
}
