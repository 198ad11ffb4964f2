/*
 * Registers the inherited tool for new manholes at a distance as a COM class of this extension
 * under its own GUID and ProgId, setting only the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("1fc8aad3-67e0-4456-8791-72638ec1fb8b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.NewManholesAtDistanceTool")]
    public sealed class NewManholesAtDistanceTool : Fog.Extension.Network.Design.NewManholesAtDistanceTool
    {
        public NewManholesAtDistanceTool()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Design_NewManholesAtDistanceTool";
        }
    }
}
