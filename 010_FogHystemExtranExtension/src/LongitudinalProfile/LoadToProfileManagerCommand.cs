using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    /// <summary>
    /// Registers the shared load-to-profile-manager command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("182402fe-03f7-485d-ba7f-5ecb9964d7f5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.LoadToProfileManagerCommand")]
    public sealed class LoadToProfileManagerCommand : Fog.Extension.LongitudinalProfile.LoadToProfileManagerCommand
    {
        public LoadToProfileManagerCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_LoadToProfileManagerCommand";
        }
    }
}
