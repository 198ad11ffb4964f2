using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{
    /// <summary>
    /// Registers the shared manual catchment assignment tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("791931b0-103d-455e-9a2f-1dece5fb2f48")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ManualCatchmentAssignmentCommand")]
    public sealed class ManualCatchmentAssignmentCommand : Fog.Extension.Catchment.ManualCatchmentAssignmentCommand
    {
        public ManualCatchmentAssignmentCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ManualCatchmentAssignmentCommand";
        }
    }
}
