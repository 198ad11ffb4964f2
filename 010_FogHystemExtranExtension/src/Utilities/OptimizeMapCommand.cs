using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Utilities
{
    /// <summary>
    /// Registers the shared optimize-map command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("5fe7ca18-e154-4f74-92a4-a83729207f21")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Utilities.OptimizeMapCommand")]
    public sealed class OptimizeMapCommand : Fog.Extension.Utilities.OptimizeMapCommand
    {
        public OptimizeMapCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Utilities_OptimizeMapCommand";
        }
    }
}
