using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    /// <summary>
    /// Registers the shared time series viewer tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("40f39189-caf7-4e97-bdc7-13d1371cf957")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Results.TimeSeriesViewerTool")]
    public sealed class TimeSeriesViewerTool : Fog.Extension.Results.TimeSeriesViewerTool
    {
        public TimeSeriesViewerTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Results_TimeSeriesViewerTool";
        }
    }
}
