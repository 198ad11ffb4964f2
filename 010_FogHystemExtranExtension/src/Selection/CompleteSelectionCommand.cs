using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared complete-selection command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("ab861bdc-bfdc-4375-8c35-142dcd80d2b7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.CompleteSelectionCommand")]
    public sealed class CompleteSelectionCommand : Fog.Extension.Selection.CompleteSelectionCommand
    {
        public CompleteSelectionCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_CompleteSelectionCommand";
        }
    }
}
