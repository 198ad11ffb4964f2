using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    /// <summary>
    /// Registers the shared arbitrary info item tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("a5d7ad01-fc58-47c8-8795-d5cd20358b61")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.ArbitraryInfoItemTool")]
    public sealed class ArbitraryInfoItemTool : Fog.Extension.Network.ArbitraryInfoItemTool
    {
        public ArbitraryInfoItemTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_ArbitraryInfoItemTool";
        }
    }
}
