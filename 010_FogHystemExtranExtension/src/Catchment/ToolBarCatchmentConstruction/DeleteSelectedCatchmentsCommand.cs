using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Registers the shared delete-selected-catchments command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("f5235fac-2482-4afd-b224-d4e3e0dd3a3b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.DeleteSelectedCatchmentsCommand")]
    public sealed class DeleteSelectedCatchmentsCommand : Fog.Extension.Catchment.ToolBarCatchmentConstruction.DeleteSelectedCatchmentsCommand
    {
        public DeleteSelectedCatchmentsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_DeleteSelectedCatchmentsCommand";
        }
    }
}
