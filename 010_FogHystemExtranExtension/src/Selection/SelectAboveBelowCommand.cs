using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared above/below selection tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("a90170b7-f605-4b24-8f77-d635cddffa37")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.SelectAboveBelowCommand")]
    public sealed class SelectAboveBelowCommand : Fog.Extension.Selection.SelectAboveBelowCommand
    {
        public SelectAboveBelowCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_SelectAboveBelowCommand";
        }
    }
}
