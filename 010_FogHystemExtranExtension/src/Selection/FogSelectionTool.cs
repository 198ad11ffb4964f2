using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared hidden map selection tool (the environment names it by Guid) under this extension's own COM identity and command name.
    /// </summary>
    [Guid("6c49018a-cae3-4cc6-862d-366305ce9a75")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.FogSelectionTool")]
    public sealed class FogSelectionTool : Fog.Extension.Selection.FogSelectionTool
    {
        public FogSelectionTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_FogSelectionTool";
        }
    }
}
