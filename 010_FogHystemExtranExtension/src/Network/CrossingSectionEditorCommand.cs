using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    /// <summary>
    /// Registers the shared cross-section editor command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("f178b769-33fc-4bae-a43a-f1289c14f9d2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.CrossingSectionEditorCommand")]
    public sealed class CrossingSectionEditorCommand : Fog.Extension.Network.CrossingSectionEditorCommand
    {
        public CrossingSectionEditorCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_CrossingSectionEditorCommand";
        }
    }
}
