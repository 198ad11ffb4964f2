/*
 * Registers the shared command that closes the project windows with COM under this extension's own
 * GUID and ProgId, so the host loads a separate instance.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.ProjectManagement;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Команда закрытия окон проекта.
    /// </summary>
    [Guid("123b478e-989d-4c65-8795-c014bd818c69")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.CloseAllWindowsCommand")]
    public sealed class CloseAllWindowsCommand : Fog.Extension.ProjectManagement.CloseAllWindowsCommand
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public CloseAllWindowsCommand()
        {
            // The command name is the full type name with underscores in place of dots, which
            // keeps it apart from other extensions.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_CloseAllWindowsCommand";
        }
    }
}
