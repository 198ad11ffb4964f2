using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Registers the shared open-project command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("77f35984-f9db-402b-a385-768abb45e6ae")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.OpenProjectCommand")]
    public sealed class OpenProjectCommand : Fog.Extension.ProjectManagement.OpenProjectCommand
    {
        public OpenProjectCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_OpenProjectCommand";
        }
    }
}
