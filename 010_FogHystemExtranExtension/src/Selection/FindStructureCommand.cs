using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared find-structure command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("b05eb215-eec5-4423-982d-644f40c3deb5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.FindStructureCommand")]
    public sealed class FindStructureCommand : Fog.Extension.Selection.FindStructureCommand
    {
        public FindStructureCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_FindStructureCommand";
        }
    }
}
