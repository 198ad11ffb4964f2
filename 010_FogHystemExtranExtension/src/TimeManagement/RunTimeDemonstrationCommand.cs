using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared run time demonstration command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("c4d873fe-bb45-4de2-92c7-8bd139df92cc")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand")]
    public sealed class RunTimeDemonstrationCommand : Fog.Extension.TimeManagement.RunTimeDemonstrationCommand
    {
        public RunTimeDemonstrationCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_RunTimeDemonstrationCommand";
        }
    }
}
