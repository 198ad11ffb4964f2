using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared first time step command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("2bf85b74-343e-4fc1-93b1-bb46fb6144e8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.FirstTimeStepCommand")]
    public sealed class FirstTimeStepCommand : Fog.Extension.TimeManagement.FirstTimeStepCommand
    {
        public FirstTimeStepCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_FirstTimeStepCommand";
        }
    }
}
