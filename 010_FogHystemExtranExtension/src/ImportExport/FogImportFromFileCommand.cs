/*
 * Makes the inherited import-from-file command creatable through COM with this extension's GUID
 * and ProgId; its only addition is its own command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ImportExport
{
    /// <summary>
    /// Because of ClassInterfaceType.None, COM clients see only the interfaces the class
    /// implements, not a generated class interface.
    /// </summary>
    [Guid("a119f797-53dc-429a-b4e7-e2145710b1f7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ImportExport.FogImportFromFileCommand")]
    public sealed class FogImportFromFileCommand : Fog.Extension.ImportExport.FogImportFromFileCommand
    {
        public FogImportFromFileCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_ImportExport_FogImportFromFileCommand";
        }
    }
}
