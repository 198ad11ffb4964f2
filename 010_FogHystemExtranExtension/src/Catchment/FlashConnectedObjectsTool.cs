using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{
    /// <summary>
    /// Registers the shared flash-connected-objects tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("b996f3f1-c4b1-429a-a0df-4fde13740b23")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.FlashConnectedObjectsTool")]
    public sealed class FlashConnectedObjectsTool : Fog.Extension.Catchment.FlashConnectedObjectsTool
    {
        public FlashConnectedObjectsTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Catchment_FlashConnectedObjectsTool";
        }
    }
}
