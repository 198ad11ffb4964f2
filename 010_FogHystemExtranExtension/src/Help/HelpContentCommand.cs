using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Help
{
    /// <summary>
    /// Registers the shared help content command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("decb7eaa-926f-45aa-81b5-ac843c2142ca")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Help.HelpContentCommand")]
    public sealed class HelpContentCommand : Fog.Extension.Help.HelpContentCommand
    {
        public HelpContentCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Help_HelpContentCommand";
        }
    }
}
