using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared hidden coordinate tool (the environment names it by Guid) under this extension's own COM identity and command name.
    /// </summary>
    [Guid("a03eaf8f-7c28-4ea1-84f8-bada26872361")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.FogCoordinateTool")]
    public sealed class FogCoordinateTool : Fog.Extension.Selection.FogCoordinateTool
    {
        public FogCoordinateTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_FogCoordinateTool";
        }
    }
}
