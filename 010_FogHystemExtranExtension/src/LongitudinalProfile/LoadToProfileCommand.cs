using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    /// <summary>
    /// Registers the shared load-to-profile command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("7b9906b0-418c-4418-a45d-8c966778a006")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.LoadToProfileCommand")]
    public sealed class LoadToProfileCommand : Fog.Extension.LongitudinalProfile.LoadToProfileCommand
    {
        public LoadToProfileCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_LoadToProfileCommand";
        }
    }
}
