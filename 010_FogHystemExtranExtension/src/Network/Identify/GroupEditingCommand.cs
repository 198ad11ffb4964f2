using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Identify
{
    /// <summary>
    /// Registers the shared group editing command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("afb25180-7ab3-4792-b1ed-8017b1c7af4e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Identify.GroupEditingCommand")]
    public sealed class GroupEditingCommand : Fog.Extension.Network.Identify.GroupEditingCommand
    {
        public GroupEditingCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Identify_GroupEditingCommand";
        }
    }
}
