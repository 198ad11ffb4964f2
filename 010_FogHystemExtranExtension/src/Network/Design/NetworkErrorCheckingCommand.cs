/*
 * Exposes the inherited network error-checking command to COM with this extension's GUID and
 * ProgId; the only change is the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("5447c05a-0088-4bc5-a036-6a3bbd649ba5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.NetworkErrorCheckingCommand")]
    public sealed class NetworkErrorCheckingCommand : Fog.Extension.Network.Design.NetworkErrorCheckingCommand
    {
        public NetworkErrorCheckingCommand()
            : base()
        {
            // Equals the ProgId with underscores in place of dots.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_NetworkErrorCheckingCommand";
        }
    }
}
