/*
 * Registers the inherited export-to-file command with COM under a GUID and ProgId of this
 * extension, changing only its command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ImportExport
{
    [Guid("0a7b4b21-de20-4379-9250-35487d495bab")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ImportExport.FogExportToFileCommand")]
    public sealed class FogExportToFileCommand : Fog.Extension.ImportExport.FogExportToFileCommand
    {
        public FogExportToFileCommand()
            : base()
        {
            // Assigned after the base constructor has run, so it replaces any name set there.
            CommandName = "Fog_HystemExtran_Extension_ImportExport_FogExportToFileCommand";
        }
    }
}
