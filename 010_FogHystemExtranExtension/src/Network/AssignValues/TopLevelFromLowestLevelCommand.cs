/*
 * Registers the inherited command for deriving top levels from lowest levels as a COM class of
 * this extension; the constructor only sets the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    /// <summary>
    /// Together with ComVisible and ProgId below, this lets COM clients create the class by GUID or
    /// by ProgId.
    /// </summary>
    [Guid("1d9cd7a0-0b91-4ff3-a519-f2056ca54fa3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.TopLevelFromLowestLevelCommand")]
    public sealed class TopLevelFromLowestLevelCommand : Fog.Extension.Network.AssignValues.TopLevelFromLowestLevelCommand
    {
        public TopLevelFromLowestLevelCommand()
            : base()
        {
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_TopLevelFromLowestLevelCommand";
        }
    }
}
