using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    /// <summary>
    /// Registers the shared network statistics command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("f942cbf1-26ce-4976-a914-d9a45f33031c")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.NetworkStatisticsCommand")]
    public sealed class NetworkStatisticsCommand : Fog.Extension.Network.NetworkStatisticsCommand
    {
        public NetworkStatisticsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_NetworkStatisticsCommand";
        }
    }
}
