using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Registers the shared join-selected-catchments command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("8db9cea7-89d4-4f0e-97a7-1f5ee5f21c6e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.JoinSelectedCatchmentsCommand")]
    public sealed class JoinSelectedCatchmentsCommand : Fog.Extension.Catchment.ToolBarCatchmentConstruction.JoinSelectedCatchmentsCommand
    {
        public JoinSelectedCatchmentsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_JoinSelectedCatchmentsCommand";
        }
    }
}
