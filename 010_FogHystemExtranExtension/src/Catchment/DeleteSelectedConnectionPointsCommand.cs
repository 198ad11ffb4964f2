/*
 * Registers the shared delete-selected-connection-points command under this extension's COM Guid
 * and ProgId, changing only its command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{
    [Guid("fdb05158-e6e1-4e2c-a9d1-acb83065886f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.DeleteSelectedConnectionPointsCommand")]
    [ComVisible(true)]
    public sealed class DeleteSelectedConnectionPointsCommand : Fog.Extension.Catchment.DeleteSelectedConnectionPointsCommand
    {
        public DeleteSelectedConnectionPointsCommand()
        {
            // The name is the namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_DeleteSelectedConnectionPointsCommand";
        }
    }
}
