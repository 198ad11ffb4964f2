using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared time step management command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("7ebd6da2-d73f-47c8-9bf6-b08bf2e3ab0f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.TimeStepManagementCommand")]
    public sealed class TimeStepManagementCommand : Fog.Extension.TimeManagement.TimeStepManagementCommand
    {
        public TimeStepManagementCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_TimeStepManagementCommand";
        }
    }
}
