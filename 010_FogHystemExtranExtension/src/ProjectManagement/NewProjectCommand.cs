using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Registers the shared new-project command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("217b828e-1b42-4520-b9d4-570bb8c02413")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.NewProjectCommand")]
    public sealed class NewProjectCommand : Fog.Extension.ProjectManagement.NewProjectCommand
    {
        public NewProjectCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_NewProjectCommand";
        }
    }
}
