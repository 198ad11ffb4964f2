using System.Runtime.InteropServices;
using Fog.Application.EsriEnvironment;
using Fog.Extension;

namespace Fog.HystemExtran.Extension
{
  /// <summary>
  /// The HystemExtran extension the host starts. It registers itself in the MxExtension category
  /// through the register function of its base class; its ProgId is the key
  /// FogExtensionLocator finds it by.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("b7393f04-dc61-4806-b2e8-0ee8847f7e92")]
  [ProgId("Fog.HystemExtran.Extension.HeExtension")]
  public sealed class HeExtension: FogExtension
  {
    /// <summary>
    /// The base constructor has created the application; the HystemExtran extension environment
    /// is registered with it, so the commands, dockable windows and factories find this
    /// extension. When no application could be loaded, Startup reports it.
    /// </summary>
    public HeExtension()
    {
      if (FogApplication != null)
      {
        FogApplication.RegisterExtensionEnvironment(new HeExtensionEnvironment(new FogExtensionLocator(this)));
      }
    }

    public override string Name
    {
      get
      {
        return "Fog.HystemExtran.Extension.HeExtension";
      }
    }

    protected override FogArcMapUiInitializer CreateArcMapUiInitializer()
    {
      return new HeArcMapUiInitializer();
    }
  }
}
