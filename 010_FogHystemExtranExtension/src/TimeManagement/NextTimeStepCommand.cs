using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared next time step command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("4a8910e4-aad0-4be1-93b0-ed1383b5dec0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.NextTimeStepCommand")]
    public sealed class NextTimeStepCommand : Fog.Extension.TimeManagement.NextTimeStepCommand
    {
        public NextTimeStepCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_NextTimeStepCommand";
        }
    }
}
