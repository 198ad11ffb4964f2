using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    /// <summary>
    /// Registers the shared load-profile-manager command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("d2096f5d-eabf-4b0b-bfea-b65552e63c35")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.LoadProfileManagerCommand")]
    public sealed class LoadProfileManagerCommand : Fog.Extension.LongitudinalProfile.LoadProfileManagerCommand
    {
        public LoadProfileManagerCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_LoadProfileManagerCommand";
        }
    }
}
