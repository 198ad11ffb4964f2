using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Selection
{
    /// <summary>
    /// Registers the shared end pipes and manholes selection command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("8c55a890-41b9-4fe1-9026-215a6116f6f1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Selection.SelectEndPipesAndManholesCommand")]
    public sealed class SelectEndPipesAndManholesCommand : Fog.Extension.Selection.SelectEndPipesAndManholesCommand
    {
        public SelectEndPipesAndManholesCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Selection_SelectEndPipesAndManholesCommand";
        }
    }
}
