using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    /// <summary>
    /// Registers the shared pipe top level interpolation command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("6cfbb879-8a27-45a9-b131-07cf7ec341e9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.PipeTopLevelCommand")]
    public sealed class PipeTopLevelCommand : Fog.Extension.Network.Interpolate.PipeTopLevelCommand
    {
        public PipeTopLevelCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_PipeTopLevelCommand";
        }
    }
}
