/*
 * Makes the inherited object-info tool creatable through COM under this extension's GUID and
 * ProgId, with only the command name set here.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Identify
{
    [Guid("7e1f37fa-b11a-4452-83c9-5733035ac0c2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Identify.ObjectInfoTool")]
    public sealed class ObjectInfoTool : Fog.Extension.Network.Identify.ObjectInfoTool
    {
        public ObjectInfoTool()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_Identify_ObjectInfoTool";
        }
    }
}
