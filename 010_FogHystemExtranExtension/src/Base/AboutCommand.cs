/*
 * Registers the shared About command with COM under this extension's ProgId and GUID; the only
 * change is the command name the constructor assigns.
 */
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Base
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Base.AboutCommand")]
  [Guid("cdc8b741-d4a5-4538-83cd-da46181b9b04")]
  [ComVisible(true)]
  public sealed class AboutCommand: Fog.Extension.Base.AboutCommand
  {
    public AboutCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Base_AboutCommand";
    }
  }
}
