using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Registers the shared new-pipe-network tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("14968142-6516-4bc3-a99f-8e54f13afe47")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.NewPipeNetworkTool")]
    public sealed class NewPipeNetworkTool : Fog.Extension.Network.Design.NewPipeNetworkTool
    {
        public NewPipeNetworkTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_NewPipeNetworkTool";
        }
    }
}
