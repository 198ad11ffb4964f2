using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Registers the shared edit-project command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("bbd67c15-0d0c-48f2-833f-a9976531d1a8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.EditProjectCommand")]
    public sealed class EditProjectCommand : Fog.Extension.ProjectManagement.EditProjectCommand
    {
        public EditProjectCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_EditProjectCommand";
        }
    }
}
