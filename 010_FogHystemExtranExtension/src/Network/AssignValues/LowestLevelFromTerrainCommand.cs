/*
 * Exposes the inherited command for taking lowest levels from terrain to COM under this
 * extension's GUID and ProgId, and gives it its own command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    [Guid("962dfe6d-ac26-4dbc-a089-b291e4587649")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.LowestLevelFromTerrainCommand")]
    public sealed class LowestLevelFromTerrainCommand : Fog.Extension.Network.AssignValues.LowestLevelFromTerrainCommand
    {
        public LowestLevelFromTerrainCommand()
            : base()
        {
            // Built from the ProgId by turning dots into underscores, for example Fog.HystemExtran
            // becomes Fog_HystemExtran.
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_LowestLevelFromTerrainCommand";
        }
    }
}
