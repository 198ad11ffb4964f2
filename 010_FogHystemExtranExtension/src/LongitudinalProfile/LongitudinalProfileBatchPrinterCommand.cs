/*
 * Gives the shared longitudinal profile batch printer command this extension's COM Guid, ProgId
 * and command name, with no other behaviour added.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    [Guid("3ae713e2-d3ae-4f7b-adcf-0a060a04af53")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.LongitudinalProfileBatchPrinterCommand")]
    [ComVisible(true)]
    public sealed class LongitudinalProfileBatchPrinterCommand : Fog.Extension.LongitudinalProfile.LongitudinalProfileBatchPrinterCommand
    {
        public LongitudinalProfileBatchPrinterCommand()
        {
            // The name is the namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_LongitudinalProfileBatchPrinterCommand";
        }

    }
}
