/*
 * Empty subclass that registers the common live-link result layer under this extension's COM
 * ProgId and GUID, adding no behavior.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Customization.DynamicLayer
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.DynamicLayer.DynamicLiveLinkResultLayer")]
  [Guid("db912943-9c40-4b8e-9c64-49a83cc64133")]
  [ComVisible(true)]
  public class DynamicLiveLinkResultLayer: FOG.Common.DynamicLiveLinkResultLayer
  {
  }
}
