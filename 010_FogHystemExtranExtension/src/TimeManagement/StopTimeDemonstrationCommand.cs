using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared stop time demonstration command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("1cdd992c-b324-4ca3-a836-df445675b1dc")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.StopTimeDemonstrationCommand")]
    public sealed class StopTimeDemonstrationCommand : Fog.Extension.TimeManagement.StopTimeDemonstrationCommand
    {
        public StopTimeDemonstrationCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_StopTimeDemonstrationCommand";
        }
    }
}
