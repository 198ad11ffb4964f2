using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Registers the shared create-catchment tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("6fd2d0f1-6c4b-45fe-8e25-f4b8c823e23b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CreateCatchmentTool")]
    public sealed class CreateCatchmentTool : Fog.Extension.Catchment.ToolBarCatchmentConstruction.CreateCatchmentTool
    {
        public CreateCatchmentTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_CreateCatchmentTool";
        }
    }
}
