/*
 * Publishes the inherited command that sets pipe levels from manhole levels as a COM class of this
 * extension, with a command name of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    [Guid("56febe62-d49c-4fa7-a360-d58dcdbf1034")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.PipeLevelEqualToManholeLevelCommand")]
    public sealed class PipeLevelEqualToManholeLevelCommand : Fog.Extension.Network.AssignValues.PipeLevelEqualToManholeLevelCommand
    {
        public PipeLevelEqualToManholeLevelCommand()
            : base()
        {
            // Set after base() returns, so it replaces any name the base constructor assigned.
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_PipeLevelEqualToManholeLevelCommand";
        }
    }
}
