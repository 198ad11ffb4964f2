/*
 * Wraps the inherited logoff command as a COM-visible class of this extension, differing from the
 * base only in its command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Logon
{
    [Guid("9a9304f2-c606-43ac-93bd-52dd4b77495d")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Logon.LogoffCommand")]
    public sealed class LogoffCommand : Fog.Extension.Logon.LogoffCommand
    {
        public LogoffCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Logon_LogoffCommand";
        }
    }
}
