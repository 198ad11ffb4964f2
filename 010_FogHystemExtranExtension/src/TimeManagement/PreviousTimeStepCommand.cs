using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared previous time step command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("753ce4ae-e4a5-4070-b250-dbf3a24d619e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.PreviousTimeStepCommand")]
    public sealed class PreviousTimeStepCommand : Fog.Extension.TimeManagement.PreviousTimeStepCommand
    {
        public PreviousTimeStepCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_PreviousTimeStepCommand";
        }
    }
}
