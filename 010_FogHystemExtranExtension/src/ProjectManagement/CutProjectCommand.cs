/*
 * Registers the shared command that cuts out a subproject with COM under this extension's own GUID
 * and ProgId, so the host can load it separately.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.ProjectManagement;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Команда выборки подпроекта.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.CutProjectCommand")]
    [Guid("cc18832e-3ba8-4357-a059-c9e012ff9566")]
    public sealed class CutProjectCommand : Fog.Extension.ProjectManagement.CutProjectCommand
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public CutProjectCommand()
        {
            // The command name follows the full type name with underscores in place of dots, so it
            // stays unique per namespace.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_CutProjectCommand";
        }
    }
}
