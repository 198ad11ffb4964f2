/*
 * Exposes the shared time series viewer to COM under this extension's Guid and ProgId and adds
 * nothing beyond an explicit public parameterless constructor.
 */
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Dockables
{
    [Guid("200fdd9a-17d4-4b79-a720-07bf76e25a7b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Dockables.FogTimeSeriesViewer")]
    [ComVisible(true)]
    public sealed class FogTimeSeriesViewer : Fog.Extension.Dockables.FogTimeSeriesViewer
    {
        public FogTimeSeriesViewer(){}
    }
}
