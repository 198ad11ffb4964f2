using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Registers the shared copy-project command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("c1f9af9e-c776-4470-85b3-bda28d58b9dd")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.CopyProjectCommand")]
    public sealed class CopyProjectCommand : Fog.Extension.ProjectManagement.CopyProjectCommand
    {
        public CopyProjectCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_CopyProjectCommand";
        }
    }
}
