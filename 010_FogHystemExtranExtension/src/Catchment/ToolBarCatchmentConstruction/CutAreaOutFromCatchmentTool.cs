/*
 * Exposes the shared tool that cuts an area out of a catchment to COM under this extension's own
 * Guid and ProgId, changing only the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    [Guid("1dba4fe8-af21-487c-9b53-484d3c05d6fa")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CutAreaOutFromCatchmentTool")]
    [ComVisible(true)]
    public sealed class CutAreaOutFromCatchmentTool : Fog.Extension.Catchment.ToolBarCatchmentConstruction.CutAreaOutFromCatchmentTool
    {
        public CutAreaOutFromCatchmentTool()
        {
            // The name is the full namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_CutAreaOutFromCatchmentTool";
        }
    }
}
