using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Logon
{
    /// <summary>
    /// Registers the shared logon command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("d69f5002-685d-49ae-a6d3-c86fafa357e6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Logon.LogonCommand")]
    public sealed class LogonCommand : Fog.Extension.Logon.LogonCommand
    {
        public LogonCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Logon_LogonCommand";
        }
    }
}
