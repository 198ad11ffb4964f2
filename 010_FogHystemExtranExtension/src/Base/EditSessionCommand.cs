/*
 * Makes the shared edit-session command available to COM under this extension's ProgId and GUID.
 * The constructor changes nothing but the inherited command name, so all behavior comes from the
 * base class.
 */
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Base
{
  /// <summary>
  /// Editier-Session
  /// </summary>
  [Guid("690e23b9-55ca-4049-a9b7-0ba2e8333dfe")]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Base.EditSessionCommand")]
  [ComVisible(true)]
  public sealed class EditSessionCommand: Fog.Extension.Base.EditSessionCommand
  {
    public EditSessionCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Base_EditSessionCommand";
    }
  }
}
