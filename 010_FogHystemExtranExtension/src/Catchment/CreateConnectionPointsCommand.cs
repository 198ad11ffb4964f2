/*
 * Registers the shared create-connection-points command under this extension's COM Guid and
 * ProgId, changing only its command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{
    [Guid("0a523933-509e-43ee-9153-d0da462db603")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Catchment.CreateConnectionPointsCommand")]
    [ComVisible(true)]
    public sealed class CreateConnectionPointsCommand : Fog.Extension.Catchment.CreateConnectionPointsCommand
    {
        public CreateConnectionPointsCommand()
        {
            // The name is the namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_CreateConnectionPointsCommand";
        }
    }
}
