/*
 * Publishes the inherited data-transfer command to COM under this extension's own GUID and ProgId;
 * apart from the command name, all behaviour comes from the base class.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.ImportExport
{
    [Guid("f28c9bcb-d52e-4efb-b1d3-9f33695746f0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.ImportExport.DataTransferCommand")]
    public sealed class DataTransferCommand : Fog.Extension.ImportExport.DataTransferCommand
    {
        public DataTransferCommand()
            : base()
        {
            // The name is the ProgId with each dot replaced by an underscore.
            CommandName = "Fog_HystemExtran_Extension_ImportExport_DataTransferCommand";
        }
    }
}
