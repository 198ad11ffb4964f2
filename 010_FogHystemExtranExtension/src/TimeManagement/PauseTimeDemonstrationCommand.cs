using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared pause time demonstration command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("f85bfee0-7f0b-46dc-ac2d-3c03ca79b24a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.PauseTimeDemonstrationCommand")]
    public sealed class PauseTimeDemonstrationCommand : Fog.Extension.TimeManagement.PauseTimeDemonstrationCommand
    {
        public PauseTimeDemonstrationCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_PauseTimeDemonstrationCommand";
        }
    }
}
