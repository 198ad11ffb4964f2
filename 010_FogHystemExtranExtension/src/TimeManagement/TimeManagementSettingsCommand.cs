using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared time management settings command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("df0913ab-fd83-4add-9adf-b4ad103d59af")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.TimeManagementSettingsCommand")]
    public sealed class TimeManagementSettingsCommand : Fog.Extension.TimeManagement.TimeManagementSettingsCommand
    {
        public TimeManagementSettingsCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_TimeManagementSettingsCommand";
        }
    }
}
