/*
 * Registers the inherited command that sets manhole levels from pipe levels for COM under a GUID
 * and ProgId of this extension; only the command name is set here.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    /// <summary>
    /// This GUID is the COM class identity, so changing it gives the class a new identity.
    /// </summary>
    [Guid("9063ef5a-07c9-4c5e-b8a7-fb666896ddb0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.ManholeLevelEqualToPipeLevelCommand")]
    public sealed class ManholeLevelEqualToPipeLevelCommand : Fog.Extension.Network.AssignValues.ManholeLevelEqualToPipeLevelCommand
    {
        public ManholeLevelEqualToPipeLevelCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_ManholeLevelEqualToPipeLevelCommand";
        }
    }
}
