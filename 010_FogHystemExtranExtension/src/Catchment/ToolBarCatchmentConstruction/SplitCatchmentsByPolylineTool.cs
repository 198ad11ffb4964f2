/*
 * Exposes the shared split-catchments-by-polyline tool to COM under this extension's own Guid and
 * ProgId; the only change it makes is the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    [Guid("c0b84238-b5cd-421c-9dde-c29cde879444")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolylineTool")]
    [ComVisible(true)]
    public sealed class SplitCatchmentsByPolylineTool : Fog.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolylineTool
    {
        public SplitCatchmentsByPolylineTool()
        {
            // The name is the full namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_ToolBarCatchmentConstruction_SplitCatchmentsByPolylineTool";
        }
    }
}
