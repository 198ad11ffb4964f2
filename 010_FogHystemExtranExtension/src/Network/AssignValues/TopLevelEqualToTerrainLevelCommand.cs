/*
 * Exposes the inherited command that sets top levels equal to terrain levels to COM under this
 * extension's GUID and ProgId and renames it.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    [Guid("67917e05-ba22-4d8e-89e5-ec97cce7ebfd")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.TopLevelEqualToTerrainLevelCommand")]
    public sealed class TopLevelEqualToTerrainLevelCommand : Fog.Extension.Network.AssignValues.TopLevelEqualToTerrainLevelCommand
    {
        public TopLevelEqualToTerrainLevelCommand()
            : base()
        {
            // Mirrors the ProgId, with every dot replaced by an underscore.
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_TopLevelEqualToTerrainLevelCommand";
        }
    }
}
