using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    /// <summary>
    /// Registers the shared undo-pipe-levels command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("49e3399c-1f9d-4a0e-9dd9-5f92e029d48d")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.UndoPipeLevelsCommand")]
    public sealed class UndoPipeLevelsCommand : Fog.Extension.Network.Interpolate.UndoPipeLevelsCommand
    {
        public UndoPipeLevelsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_UndoPipeLevelsCommand";
        }
    }
}
