/*
 * Publishes the inherited command that interpolates manhole top levels as a COM class of this
 * extension, with a command name derived from its ProgId.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    [Guid("4e2afbee-0ad3-4358-bf4a-3608930455d4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.TopLevelOfManholesCommand")]
    public sealed class TopLevelOfManholesCommand : Fog.Extension.Network.Interpolate.TopLevelOfManholesCommand
    {
        public TopLevelOfManholesCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_TopLevelOfManholesCommand";
        }
    }
}
