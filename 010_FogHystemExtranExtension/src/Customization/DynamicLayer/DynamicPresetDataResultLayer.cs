/*
 * Exposes the common preset-data result layer to COM under this extension's identity; this
 * extension's property page creates it.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Customization.DynamicLayer
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.DynamicLayer.DynamicPresetDataResultLayer")]
  [Guid("f4f8fd73-f15c-473f-9d54-d8db66da5a72")]
  [ComVisible(true)]
  public class DynamicPresetDataResultLayer: FOG.Common.DynamicPresetDataResultLayer
  {
  }
}
