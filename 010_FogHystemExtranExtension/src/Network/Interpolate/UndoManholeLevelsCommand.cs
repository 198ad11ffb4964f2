using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    /// <summary>
    /// Registers the shared undo-manhole-levels command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("e9554146-c561-4846-a848-f540ffaef871")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.UndoManholeLevelsCommand")]
    public sealed class UndoManholeLevelsCommand : Fog.Extension.Network.Interpolate.UndoManholeLevelsCommand
    {
        public UndoManholeLevelsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_UndoManholeLevelsCommand";
        }
    }
}
