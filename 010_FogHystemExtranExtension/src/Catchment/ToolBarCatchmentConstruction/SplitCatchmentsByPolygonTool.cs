/*
 * Exposes the shared split-catchments-by-polygon tool to COM under this extension's own Guid and
 * ProgId; the only change it makes is the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    [Guid("eb3158ec-f450-4389-a36e-443194f7de37")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolygonTool")]
    [ComVisible(true)]
    public sealed class SplitCatchmentsByPolygonTool : Fog.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolygonTool
    {
        public SplitCatchmentsByPolygonTool()
        {
            // The name is the full namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_SplitCatchmentsByPolygonTool";
        }
    }
}
