/*
 * Publishes the inherited feature-moving tool to COM under a GUID and ProgId of this extension,
 * with a command name matching the ProgId.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("e8e58db2-d1cf-44d4-b535-f7b7e4e65c57")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.MoveFeaturesTool")]
    public sealed class MoveFeaturesTool : Fog.Extension.Network.Design.MoveFeaturesTool
    {
        public MoveFeaturesTool()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Design_MoveFeaturesTool";
        }
    }
}
