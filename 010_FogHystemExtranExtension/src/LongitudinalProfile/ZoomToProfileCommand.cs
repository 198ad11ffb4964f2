using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    /// <summary>
    /// Registers the shared zoom-to-profile command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("5cfed0ea-0598-4252-ac98-8309b841bcbd")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.ZoomToProfileCommand")]
    public sealed class ZoomToProfileCommand : Fog.Extension.LongitudinalProfile.ZoomToProfileCommand
    {
        public ZoomToProfileCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_ZoomToProfileCommand";
        }
    }
}
