using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared selection manager command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("94bb24f9-06ca-4e6b-8899-4957983cd62a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.SelectionManagerCommand")]
    public sealed class SelectionManagerCommand : Fog.Extension.Selection.SelectionManagerCommand
    {
        public SelectionManagerCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_SelectionManagerCommand";
        }
    }
}
