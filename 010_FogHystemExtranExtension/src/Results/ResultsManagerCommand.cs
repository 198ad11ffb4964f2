/*
 * Registers the inherited results manager command for COM under this extension's GUID and ProgId,
 * setting only its command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    [Guid("9cb76a60-08c2-45e8-8e64-9504ae70f844")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Results.ResultsManagerCommand")]
    public sealed class ResultsManagerCommand : Fog.Extension.Results.ResultsManagerCommand
    {
        public ResultsManagerCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Results_ResultsManagerCommand";
        }
    }
}
