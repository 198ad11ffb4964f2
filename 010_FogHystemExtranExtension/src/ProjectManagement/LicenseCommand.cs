/*
 * Registers the shared licensing command with COM under this extension's own identity. Unlike its
 * sibling commands, this class is not sealed, so it can be derived from further.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.ProjectManagement;

namespace Fog.HystemExtran.Extension.ProjectManagement
{
    /// <summary>
    /// Команда лицензирования.
    /// </summary>
    [Guid("ee49d45b-870e-44e9-8053-147cc058e45b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ProjectManagement.LicenseCommand")]
    public class LicenseCommand : Fog.Extension.ProjectManagement.LicenseCommand
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public LicenseCommand()
        {
            // The name is the full type name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_ProjectManagement_LicenseCommand";
        }
    }
}
