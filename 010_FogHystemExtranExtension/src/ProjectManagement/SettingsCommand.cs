/*
 * Registers the shared command for changing project settings with COM under this extension's own
 * GUID and ProgId, so the host can load it separately.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.ProjectManagement;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Команда изменения настроек проекта.
    /// </summary>
    [Guid("c602d1e9-565e-427a-8ea9-0111764d9d6d")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.SettingsCommand")]
    public sealed class SettingsCommand : Fog.Extension.ProjectManagement.SettingsCommand
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SettingsCommand()
        {
            // The command name is the full type name with underscores instead of dots, which keeps
            // it distinct across extensions.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_SettingsCommand";
        }
    }
}
