using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared last time step command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("9eef046f-9258-4193-9ae6-6ba2c87cfc3a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.LastTimeStepCommand")]
    public sealed class LastTimeStepCommand : Fog.Extension.TimeManagement.LastTimeStepCommand
    {
        public LastTimeStepCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_LastTimeStepCommand";
        }
    }
}
