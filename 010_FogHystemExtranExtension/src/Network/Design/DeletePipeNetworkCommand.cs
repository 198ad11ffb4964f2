/*
 * Makes the inherited pipe-network delete command available through COM under this extension's
 * GUID and ProgId, adding only its own command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("cea95eb9-9e50-49f3-9ac6-150be674acc8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.DeletePipeNetworkCommand")]
    public sealed class DeletePipeNetworkCommand : Fog.Extension.Network.Design.DeletePipeNetworkCommand
    {
        public DeletePipeNetworkCommand()
            : base()
        {
            // Set after the base constructor, overriding any name it assigned.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_DeletePipeNetworkCommand";
        }
    }
}
