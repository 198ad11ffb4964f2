using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    /// <summary>
    /// Registers the shared manhole lowest level interpolation command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("dea76c4d-8a0c-4e9a-9502-5b77bea92fc8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.LowestLevelOfManholesCommand")]
    public sealed class LowestLevelOfManholesCommand : Fog.Extension.Network.Interpolate.LowestLevelOfManholesCommand
    {
        public LowestLevelOfManholesCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_LowestLevelOfManholesCommand";
        }
    }
}
