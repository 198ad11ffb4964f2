using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    /// <summary>
    /// Registers the shared tabular data editor command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("b458353a-120c-4195-be3c-572462e9cba4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.TabularDataEditorCommand")]
    public sealed class TabularDataEditorCommand : Fog.Extension.Network.TabularDataEditorCommand
    {
        public TabularDataEditorCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_TabularDataEditorCommand";
        }
    }
}
