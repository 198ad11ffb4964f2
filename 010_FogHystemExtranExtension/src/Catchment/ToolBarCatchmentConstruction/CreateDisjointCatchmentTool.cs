/*
 * Exposes the shared disjoint catchment creation tool to COM under this extension's own Guid and
 * ProgId; the only change it makes is the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    [Guid("0a120229-25c3-4531-99a6-14bede266f33")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CreateDisjointCatchmentTool")]
    [ComVisible(true)]
    public sealed class CreateDisjointCatchmentTool : Fog.Extension.Catchment.ToolBarCatchmentConstruction.CreateDisjointCatchmentTool
    {
        public CreateDisjointCatchmentTool()
        {
            // The name is the full namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_CreateDisjointCatchmentTool";
        }
    }
}
