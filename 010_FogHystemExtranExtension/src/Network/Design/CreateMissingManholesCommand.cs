using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Registers the shared create-missing-manholes command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("bc6b7056-373a-47fc-8f07-19f9573dac42")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.CreateMissingManholesCommand")]
    public sealed class CreateMissingManholesCommand : Fog.Extension.Network.Design.CreateMissingManholesCommand
    {
        public CreateMissingManholesCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_CreateMissingManholesCommand";
        }
    }
}
