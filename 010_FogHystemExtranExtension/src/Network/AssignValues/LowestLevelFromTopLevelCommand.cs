using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
    /// <summary>
    /// Registers the shared lowest-level-from-top-level command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("da5849f9-8d03-43f5-9dd0-11121b871677")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.LowestLevelFromTopLevelCommand")]
    public sealed class LowestLevelFromTopLevelCommand : Fog.Extension.Network.AssignValues.LowestLevelFromTopLevelCommand
    {
        public LowestLevelFromTopLevelCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_AssignValues_LowestLevelFromTopLevelCommand";
        }
    }
}
