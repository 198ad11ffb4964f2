/*
 * Exposes the inherited new-manholes tool to COM under this extension's GUID and ProgId and gives
 * it its own command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("eec71814-de32-45cd-a561-811fe4324e1f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.NewManholesTool")]
    public sealed class NewManholesTool : Fog.Extension.Network.Design.NewManholesTool
    {
        public NewManholesTool()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Design_NewManholesTool";
        }
    }
}
