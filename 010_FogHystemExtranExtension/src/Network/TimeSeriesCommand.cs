using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network
{
    /// <summary>
    /// Registers the shared time series editor command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("52f25d89-f4bc-4d4c-9b33-85be26751066")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.TimeSeriesCommand")]
    public sealed class TimeSeriesCommand : Fog.Extension.Network.TimeSeriesCommand
    {
        public TimeSeriesCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_TimeSeriesCommand";
        }
    }
}
